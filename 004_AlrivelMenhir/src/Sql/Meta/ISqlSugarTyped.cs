namespace Alrivel.Menhir.Sql.Meta
{
    /// <summary>
    /// An element with a name and a column type; comparisons check values against the type.
    /// </summary>
    public interface ISqlSugarTyped
    {
        string Name { get; }

        SqlSugarType Type { get; }
    }
}
