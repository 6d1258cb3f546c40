using System.Runtime.InteropServices;

namespace Alrivel.Menhir.Native
{
    /// <summary>
    /// Structures of the Win32 API calls the wrappers make.
    /// </summary>
    public static class Win32Struct
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct NETRESOURCE
        {
            public Win32Enum.RESOURCE_SCOPE dwScope;
            public Win32Enum.RESOURCE_TYPE dwType;
            public Win32Enum.RESOURCE_DISPLAYTYPE dwDisplayType;
            public Win32Enum.RESOURCE_USAGE dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
