using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Mailino.Tests
{
    /// <summary>
    /// Debian's aiosmtpd on 127.0.0.1 and a free port; each mail it takes lands as a file in a
    /// maildir of a temp folder.
    /// </summary>
    internal sealed class SmtpHost : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mailino-" + Guid.NewGuid().ToString("N"));
        private readonly Process _server;

        public SmtpHost()
        {
            Directory.CreateDirectory(_dir);
            Port = FreePort();
            _server = Process.Start(new ProcessStartInfo("aiosmtpd", string.Format("-n -l 127.0.0.1:{0} -c aiosmtpd.handlers.Mailbox \"{1}\"", Port, Path.Combine(_dir, "box"))) { UseShellExecute = false });
            for (int i = 0; i < 100 && !_server.HasExited; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public int Port { get; private set; }

        public string[] Mails
        {
            get
            {
                string box = Path.Combine(_dir, "box", "new");
                return Directory.Exists(box) ? Directory.GetFiles(box).Select(File.ReadAllText).ToArray() : new string[0];
            }
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            try { _server.Kill(); _server.WaitForExit(); } catch (InvalidOperationException) { }
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }
    }
}
