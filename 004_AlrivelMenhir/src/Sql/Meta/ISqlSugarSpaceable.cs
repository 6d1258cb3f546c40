namespace Alrivel.Menhir.Sql.Meta
{
    /// <summary>
    /// An element stored in a named storage space (a filegroup or tablespace).
    /// </summary>
    public interface ISqlSugarSpaceable
    {
        string SpaceName { get; }
    }
}
