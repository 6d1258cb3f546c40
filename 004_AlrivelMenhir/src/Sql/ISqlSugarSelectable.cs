namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// Marks what can stand in a select list or on the left side of a condition: fields,
    /// values, functions, case expressions and subqueries.
    /// </summary>
    public interface ISqlSugarSelectable
    {
    }
}
