namespace Alrivel.Menhir.Base
{
    /// <summary>
    /// An object that tells the name of its indexer property (as IndexerNameAttribute sets it).
    /// </summary>
    public interface INamedPropertyIndexer
    {
        string IndexerName { get; }
    }
}
