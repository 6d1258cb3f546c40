namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// The verdict of the spam detection.
    /// </summary>
    public enum SpamKind
    {
        Unknown,
        NoSpam,
        ProbableSpam,
        Spam
    }
}
