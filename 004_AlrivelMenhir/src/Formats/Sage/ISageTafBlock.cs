namespace Alrivel.Menhir.Formats.Sage
{
    /// <summary>
    /// An entry of a TAF document that writes itself as text: a block or a comment.
    /// </summary>
    public interface ISageTafBlock
    {
        SageTaf Parent { get; set; }

        string ToText(string ident);
    }
}
