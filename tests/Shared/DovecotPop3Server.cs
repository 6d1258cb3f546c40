using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Security.Tests.Shared
{
    /// <summary>
    /// Debian's dovecot serving POP3 boxes (user, password, mails) from a temp folder on 127.0.0.1
    /// and a free port; linked into the Menhir and MailNotifyer tests.
    /// </summary>
    internal sealed class DovecotPop3Server : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pop3-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly Process _process;

        public DovecotPop3Server(params (string User, string Password, string[] Mails)[] boxes)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            foreach (var box in boxes)
            {
                string maildir = Path.Combine(_folder, "home", box.User, "Maildir");
                foreach (string sub in new[] { "cur", "new", "tmp" })
                    Directory.CreateDirectory(Path.Combine(maildir, sub));
                for (int i = 0; i < box.Mails.Length; i++)
                    File.WriteAllText(Path.Combine(maildir, "cur", $"{i + 1}.test:2,S"), box.Mails[i]);
            }
            File.WriteAllText(Path.Combine(_folder, "passwd"), string.Concat(boxes.Select(b => $"{b.User}:{{PLAIN}}{b.Password}::::::\n")));

            // As root the mail processes run as Debian's dovecot user; otherwise everything runs as
            // the current user.
            bool root = Run("id", "-u") == "0";
            string internalUser = root ? "dovecot" : Environment.UserName;
            string loginUser = root ? "dovenull" : Environment.UserName;
            string mailIds = root ? "uid=dovecot gid=dovecot" : $"uid={Run("id", "-u")} gid={Run("id", "-g")}";
            if (root)
                Run("chmod", "-R", "a+rwX", _folder);

            string config = Path.Combine(_folder, "dovecot.conf");
            File.WriteAllText(config, string.Join("\n",
                $"base_dir = {_folder}/run", $"state_dir = {_folder}/state", $"log_path = {_folder}/dovecot.log",
                "protocols = pop3", "listen = 127.0.0.1", "ssl = no", "disable_plaintext_auth = no",
                "auth_failure_delay = 0", "first_valid_uid = 1",
                $"default_internal_user = {internalUser}", $"default_login_user = {loginUser}",
                "service pop3-login {", "  chroot =", "  inet_listener pop3 {", "    address = 127.0.0.1", $"    port = {Port}", "  }", "}",
                "service anvil {", "  chroot =", "}",
                "service stats {", "  unix_listener stats-writer {", "    group =", "  }", "}",
                "service dict {", "  unix_listener dict {", "    group =", "  }", "}",
                "service dict-async {", "  unix_listener dict-async {", "    group =", "  }", "}",
                "passdb {", "  driver = passwd-file", $"  args = {_folder}/passwd", "}",
                "userdb {", "  driver = static", $"  args = {mailIds} home={_folder}/home/%u", "}",
                "mail_location = maildir:~/Maildir", ""));

            _process = Process.Start(new ProcessStartInfo("dovecot", $"-F -c {config}") { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                        return;
                }
                catch (SocketException)
                {
                    if (_process.HasExited)
                        break;
                    Thread.Sleep(100);
                }
            }
            string log = Path.Combine(_folder, "dovecot.log");
            throw new InvalidOperationException("dovecot did not start: " + (File.Exists(log) ? File.ReadAllText(log) : "no log"));
        }

        public int Port { get; private set; }

        private static string Run(string program, params string[] args)
        {
            var info = new ProcessStartInfo(program, string.Join(" ", args)) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                return output;
            }
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                Run("kill", _process.Id.ToString());
                _process.WaitForExit(5000);
            }
            _process.Dispose();
            Directory.Delete(_folder, true);
        }
    }
}
