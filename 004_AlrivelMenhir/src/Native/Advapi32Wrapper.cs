using System;
using System.Runtime.InteropServices;

namespace Alrivel.Menhir.Native
{
    public static class Advapi32Wrapper
    {
        /// <summary>
        /// Logs the user on and hands back a token for impersonation; false when the logon fails.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool LogonUser(
            string lpszUsername,
            string lpszDomain,
            string lpszPassword,
            Win32Enum.LogonType dwLogonType,
            Win32Enum.LogonProvider dwLogonProvider,
            ref IntPtr phToken);
    }
}
