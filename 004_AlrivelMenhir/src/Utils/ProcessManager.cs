using System.Diagnostics;

namespace Alrivel.Menhir.Utils
{
    public static class ProcessManager
    {
        /// <summary>
        /// Opens a file with the program the desktop names for it. Mono does not hand a document
        /// to the desktop, so on Unix xdg-open gets it.
        /// </summary>
        public static void Start(string fileName)
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
                Process.Start("xdg-open", "\"" + fileName + "\"");
            else
                Process.Start(fileName);
        }

        public static void Start(string fileName, string arguments)
        {
            Process.Start(fileName, arguments);
        }

        public static void Start(ProcessStartInfo startInfo)
        {
            Process.Start(startInfo);
        }

        public static void StartElevated(string fileName)
        {
            StartElevated(fileName, null);
        }

        /// <summary>
        /// The "runas" verb takes effect only through the shell, hence UseShellExecute. If the user
        /// declines the elevation prompt, Process.Start throws a Win32Exception.
        /// </summary>
        public static void StartElevated(string fileName, string arguments)
        {
            var startInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                WorkingDirectory = System.Environment.CurrentDirectory,
                FileName = fileName,
                Verb = "runas",
                Arguments = arguments
            };
            Process.Start(startInfo);
        }
    }
}
