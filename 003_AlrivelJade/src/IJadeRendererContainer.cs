namespace Alrivel.Jade
{
    /// <summary>
    /// A container whose renderer state decides the grounding colour of its Jade children.
    /// </summary>
    public interface IJadeRendererContainer
    {
        JadeRenderer Renderer { get; }
    }
}
