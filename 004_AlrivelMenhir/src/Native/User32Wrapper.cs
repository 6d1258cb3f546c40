using System;
using System.Runtime.InteropServices;

namespace Alrivel.Menhir.Native
{
    public static class User32Wrapper
    {
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, Win32Enum.ShowWindowCommands nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
