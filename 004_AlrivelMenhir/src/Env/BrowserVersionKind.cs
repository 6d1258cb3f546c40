namespace Alrivel.Menhir.Env
{
    /// <summary>
    /// The Internet Explorer emulation of the FEATURE_BROWSER_EMULATION registry value; None
    /// removes the value.
    /// </summary>
    public enum BrowserVersionKind
    {
        None = 0,
        IE7 = 7000,
        IE8 = 8000,
        IE8Standards = 8888,
        IE9 = 9000,
        IE9Standards = 9999,
        IE10 = 10000,
        IE10Standards = 10001,
        IE11 = 11000,
        IE11Edge = 11001
    }
}
