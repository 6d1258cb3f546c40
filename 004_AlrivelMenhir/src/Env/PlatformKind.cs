namespace Alrivel.Menhir.Env
{
    /// <summary>
    /// The platform (bitness) a program or product is built for.
    /// </summary>
    public enum PlatformKind
    {
        None,
        Any,
        X86,
        X64
    }
}
