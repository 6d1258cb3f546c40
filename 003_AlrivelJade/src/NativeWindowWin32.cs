namespace Alrivel.Jade
{
    /// <summary>
    /// Win32 constants used by the focusless controls.
    /// </summary>
    public static class NativeWindowWin32
    {
        /// <summary>
        /// Answer to WM_MOUSEACTIVATE: do not activate the window, and do not discard the mouse
        /// message.
        /// </summary>
        public const int MA_NOACTIVATE = 3;
    }
}
