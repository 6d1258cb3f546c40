namespace Alrivel.Menhir.Sql.Meta
{
    /// <summary>
    /// A column of a table.
    /// </summary>
    public interface ISqlSugarField : ISqlSugarTyped
    {
        string Alias { get; set; }

        SqlSugarTable Table { get; }

        bool AllowNull { get; }
    }
}
