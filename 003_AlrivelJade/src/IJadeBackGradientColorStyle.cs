namespace Alrivel.Jade
{
    /// <summary>
    /// A control painting its background with a gradient style.
    /// </summary>
    public interface IJadeBackGradientColorStyle
    {
        GradientColor BackColorStyle { get; }
    }
}
