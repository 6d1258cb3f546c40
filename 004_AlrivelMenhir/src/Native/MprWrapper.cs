using System;
using System.Runtime.InteropServices;

namespace Alrivel.Menhir.Native
{
    /// <summary>
    /// The network enumeration of mpr.dll. The calls return 0 (NO_ERROR) on success.
    /// </summary>
    public static class MprWrapper
    {
        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        public static extern int WNetOpenEnum(
            Win32Enum.RESOURCE_SCOPE dwScope,
            Win32Enum.RESOURCE_TYPE dwType,
            Win32Enum.RESOURCE_USAGE dwUsage,
            [MarshalAs(UnmanagedType.AsAny)] [In] object lpNetResource,
            out IntPtr lphEnum);

        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        public static extern int WNetEnumResource(IntPtr hEnum, ref int lpcCount, IntPtr lpBuffer, ref int lpBufferSize);

        [DllImport("mpr.dll")]
        public static extern int WNetCloseEnum(IntPtr hEnum);
    }
}
