namespace Alrivel.Jade
{
    /// <summary>
    /// Marks a Jade renderer.
    /// </summary>
    public interface IJadeRenderer
    {
    }
}
