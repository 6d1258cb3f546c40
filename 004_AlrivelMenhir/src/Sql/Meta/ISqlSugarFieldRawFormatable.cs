namespace Alrivel.Menhir.Sql.Meta
{
    /// <summary>
    /// Marks a field whose name is written as it is, without quoting (the * and 1 fields).
    /// </summary>
    public interface ISqlSugarFieldRawFormatable
    {
    }
}
