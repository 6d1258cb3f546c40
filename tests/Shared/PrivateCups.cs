using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Security.Tests.Shared
{
    /// <summary>
    /// A CUPS daemon of the test's own in a temp folder, with one queue "Preview" that is the
    /// default printer: Mono makes print previews only for an installed printer. Its socket is
    /// handed to libcups through CUPS_SERVER, which libcups reads once: one daemon per test run.
    /// Linked into the Pebbles and Grasshopper tests.
    /// </summary>
    public sealed class PrivateCups : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "cups-" + Guid.NewGuid().ToString("N"));
        private readonly Process _daemon;

        public PrivateCups()
        {
            foreach (string folder in new[] { "spool", "tmp", "cache", "state" })
                Directory.CreateDirectory(Path.Combine(_dir, folder));
            string socket = Path.Combine(_dir, "cups.sock");
            File.WriteAllText(Path.Combine(_dir, "cups-files.conf"), string.Join("\n",
                "ServerRoot " + _dir, "RequestRoot " + _dir + "/spool", "TempDir " + _dir + "/tmp", "CacheDir " + _dir + "/cache",
                "StateDir " + _dir + "/state", "AccessLog " + _dir + "/access_log", "ErrorLog " + _dir + "/error_log", "PageLog " + _dir + "/page_log") + "\n");
            File.WriteAllText(Path.Combine(_dir, "cupsd.conf"), "Listen " + socket + "\nBrowsing No\n<Location />\nOrder allow,deny\nAllow all\n</Location>\n");
            File.WriteAllText(Path.Combine(_dir, "printers.conf"), "<DefaultPrinter Preview>\nDeviceURI file:///dev/null\nState Idle\nAccepting Yes\n</DefaultPrinter>\n");
            _daemon = Process.Start(new ProcessStartInfo("cupsd", "-f -c " + _dir + "/cupsd.conf -s " + _dir + "/cups-files.conf") { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(socket); i++)
                Thread.Sleep(100);
            Environment.SetEnvironmentVariable("CUPS_SERVER", socket);
        }

        public void Dispose()
        {
            _daemon.Kill();
            _daemon.WaitForExit();
            Directory.Delete(_dir, true);
        }
    }
}
