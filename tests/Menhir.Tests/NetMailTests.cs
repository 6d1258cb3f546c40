using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Alrivel.Menhir.Net;
using Xunit;

namespace Menhir.Tests
{
    public class NetMailTests
    {
        private const string MultipartMail =
            "From: \"Anna Muster\" <anna@example.test>\r\n" +
            "To: beat@example.test, chris@example.test\r\n" +
            "Subject: =?utf-8?B?R3LDvGV6aQ==?=\r\n" +
            "MIME-Version: 1.0\r\n" +
            "Content-Type: multipart/mixed;\r\n boundary=\"XYZ\"\r\n" +
            "\r\n" +
            "This is a multi-part message.\r\n" +
            "--XYZ\r\n" +
            "Content-Type: text/plain; charset=utf-8\r\n" +
            "Content-Transfer-Encoding: quoted-printable\r\n" +
            "\r\n" +
            "Gr=C3=BCezi mit=\r\n" +
            "einander\r\n" +
            "--XYZ\r\n" +
            "Content-Type: application/octet-stream; name=\"a.bin\"\r\n" +
            "Content-Transfer-Encoding: base64\r\n" +
            "\r\n" +
            "AAECAw==\r\n" +
            "--XYZ--\r\n";

        [Fact]
        public void MailMessageParsesMultipartWithQuotedPrintableAndBase64Parts()
        {
            var message = new Pop3MailMessage(new MemoryStream(Encoding.ASCII.GetBytes(MultipartMail)));

            Assert.Equal("Anna Muster", message.From.DisplayName);
            Assert.Equal(2, message.To.Count);
            Assert.Equal("Grüezi", message.Subject);
            Assert.Equal(ContentType.Multipart, message.ContentType);
            Assert.Equal(2, message.PayLoads.Count);

            Pop3MailPayLoad text = message.PayLoads[0];
            Assert.Equal(ContentSubType.Plain, text.ContentSubType);
            Assert.Equal("Grüezi miteinander", text.GetText().TrimEnd());

            Pop3MailPayLoad data = message.PayLoads[1];
            Assert.Equal("a.bin", data.ContentName);
            Assert.Equal(new byte[] { 0, 1, 2, 3 }, data.GetData());
        }

        [Fact]
        public void Pop3ClientListsTheMailsAndFailsOnAWrongPassword()
        {
            using (var server = new DovecotPop3Server("anna", "secret", MultipartMail, "Subject: two\r\n\r\nsecond\r\n"))
            {
                var client = new Pop3Client("127.0.0.1", server.Port, "anna", "secret");
                client.Connect();
                Assert.True(client.Connected);
                var messages = client.ListMessages();
                client.Disconnect();
                Assert.False(client.Connected);
                Assert.Equal(2, messages.Count);
                Assert.Contains((long)MultipartMail.Length, messages.Values);

                var intruder = new Pop3Client("127.0.0.1", server.Port, "anna", "wrong");
                var error = Assert.Throws<InvalidOperationException>(() => intruder.Connect());
                Assert.Contains("-ERR", error.Message);
                Assert.False(intruder.Connected);
            }
        }

        /// <summary>
        /// Debian's dovecot serving one POP3 box from a temp folder on 127.0.0.1 and a free port.
        /// </summary>
        private sealed class DovecotPop3Server : IDisposable
        {
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "menhir-pop3-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            private readonly Process _process;

            public DovecotPop3Server(string user, string password, params string[] mails)
            {
                Port = NetTests.FreePort();
                string maildir = Path.Combine(_folder, "home", user, "Maildir");
                foreach (string sub in new[] { "cur", "new", "tmp" })
                    Directory.CreateDirectory(Path.Combine(maildir, sub));
                for (int i = 0; i < mails.Length; i++)
                    File.WriteAllText(Path.Combine(maildir, "cur", $"{i + 1}.test:2,S"), mails[i]);
                File.WriteAllText(Path.Combine(_folder, "passwd"), $"{user}:{{PLAIN}}{password}::::::\n");

                // As root the mail processes run as Debian's dovecot user; otherwise everything
                // runs as the current user.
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
                WaitUntilListening();
            }

            public int Port { get; private set; }

            private void WaitUntilListening()
            {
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
}
