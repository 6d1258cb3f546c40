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
    /// maildir of a temp folder. With "smtps" (TLS from the first byte) or "tls" (STARTTLS) it is
    /// aiosmtpd's Controller (in Debian's python3) with a self-signed certificate for localhost,
    /// made by openssl and trusted by Mono's cert-sync for the HOME in that folder, and it takes
    /// any login (after STARTTLS). SMTPS listens on 465, the port the program takes for it (CI is root).
    /// </summary>
    internal sealed class SmtpHost : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mailino-" + Guid.NewGuid().ToString("N"));
        private readonly Process _server;

        private const string TlsServer = @"import ssl, sys, threading
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult
box, port, mode = sys.argv[1:]
context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
context.load_cert_chain('cert.pem', 'key.pem')
tls = {'ssl_context': context, 'auth_require_tls': False} if mode == 'smtps' else {'tls_context': context}
Controller(Mailbox(box), hostname='127.0.0.1', port=int(port), authenticator=lambda *login: AuthResult(success=True), **tls).start()
threading.Event().wait()
";

        public SmtpHost(string tls = null)
        {
            Directory.CreateDirectory(_dir);
            Port = tls == "smtps" ? 465 : FreePort();
            var start = new ProcessStartInfo("aiosmtpd", string.Format("-n -l 127.0.0.1:{0} -c aiosmtpd.handlers.Mailbox \"{1}\"", Port, Path.Combine(_dir, "box"))) { UseShellExecute = false };
            if (tls != null)
            {
                Run("openssl", "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=localhost -keyout key.pem -out cert.pem");
                Run("cert-sync", "--user cert.pem");
                File.WriteAllText(Path.Combine(_dir, "server.py"), TlsServer);
                start = new ProcessStartInfo("/usr/bin/python3", string.Format("server.py box {0} {1}", Port, tls)) { UseShellExecute = false, WorkingDirectory = _dir };
            }
            _server = Process.Start(start);
            for (int i = 0; i < 100 && !_server.HasExited; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public int Port { get; private set; }

        public string Home { get { return Path.Combine(_dir, "home"); } }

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

        private void Run(string file, string args)
        {
            var start = new ProcessStartInfo(file, args) { UseShellExecute = false, WorkingDirectory = _dir, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["HOME"] = Home;
            start.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            using (Process process = Process.Start(start))
            {
                process.StandardOutput.ReadToEndAsync();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
            }
        }

        public void Dispose()
        {
            try { _server.Kill(); _server.WaitForExit(); } catch (InvalidOperationException) { }
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }
    }
}
