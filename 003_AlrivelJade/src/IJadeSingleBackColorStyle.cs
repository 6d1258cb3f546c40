namespace Alrivel.Jade
{
    /// <summary>
    /// A control painting its background with a single colour style.
    /// </summary>
    public interface IJadeSingleBackColorStyle
    {
        SingleColor BackColorStyle { get; }
    }
}
