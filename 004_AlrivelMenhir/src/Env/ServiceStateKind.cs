namespace Alrivel.Menhir.Env
{
    /// <summary>
    /// The state a Windows service is in or is brought to.
    /// </summary>
    public enum ServiceStateKind
    {
        Started,
        Stopped,
        Paused,
        Continue
    }
}
