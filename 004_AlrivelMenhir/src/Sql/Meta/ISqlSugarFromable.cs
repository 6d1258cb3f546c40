namespace Alrivel.Menhir.Sql.Meta
{
    /// <summary>
    /// Marks what can stand in a from clause: a table or a subquery.
    /// </summary>
    public interface ISqlSugarFromable
    {
    }
}
