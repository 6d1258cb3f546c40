namespace Alrivel.Menhir.Formats.Topal.Objects
{
    /// <summary>
    /// A record of the Topal web API that is addressed by its id.
    /// </summary>
    public interface ITopalObject<TKey>
    {
        TKey id { get; }
    }
}
