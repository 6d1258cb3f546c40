using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Mailino;
using Xunit;

namespace Mailino.Tests
{
    /// <summary>
    /// The window program's MainForm, created as Program does after the licence check, filled and
    /// clicked under Xvfb.
    /// </summary>
    public class WindowTests : IDisposable
    {
        private readonly MainForm _form;

        public WindowTests()
        {
            ConsoleTests.AcceptPrivateUse(typeof(MainForm).Assembly);
            _form = new MainForm();
            _form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        private T Get<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form);
        }

        private void Fill(int port)
        {
            Get<TextBox>("serverTextBox").Text = "127.0.0.1";
            Get<NumericUpDown>("portNumeric").Value = port;
            Get<TextBox>("userTextBox").Text = "jane";
            Get<TextBox>("passwordTextBox").Text = "secret";
            Get<TextBox>("fromTextBox").Text = "jane@sender.example";
            Get<TextBox>("toTextBox").Text = "joe@receiver.example";
            Get<TextBox>("subjectTextBox").Text = "Greetings";
            Get<TextBox>("bodyTextBox").Text = "See you at noon";
        }

        [Fact]
        public void SendDeliversTheMailAndLogsIt()
        {
            using (var host = new SmtpHost())
            {
                Fill(host.Port);
                Get<Button>("sendButton").PerformClick();

                ConsoleTests.AssertMail(Assert.Single(host.Mails), "jane@sender.example", "joe@receiver.example", "Greetings", "See you at noon");
                Assert.StartsWith("Mail from jane@sender.example to joe@receiver.example sent at", Get<TextBox>("logTextBox").Text);
            }
        }

        /// <summary>
        /// The SSL box sets 465, where the server speaks TLS from the first byte; its certificate is
        /// trusted for the host's HOME, which Mono's certificate store finds through XDG_CONFIG_HOME.
        /// </summary>
        [Fact]
        public void SslSendsOverSmtpsOnPort465()
        {
            string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            using (var host = new SmtpHost("smtps"))
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", System.IO.Path.Combine(host.Home, ".config"));
                try
                {
                    Fill(25);
                    Get<TextBox>("serverTextBox").Text = "localhost";
                    Get<CheckBox>("useSslCheckBox").Checked = true;
                    Get<Button>("sendButton").PerformClick();
                }
                finally { Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome); }

                ConsoleTests.AssertMail(Assert.Single(host.Mails), "jane@sender.example", "joe@receiver.example", "Greetings", "See you at noon");
                Assert.StartsWith("Mail from jane@sender.example", Get<TextBox>("logTextBox").Text);
            }
        }

        [Fact]
        public void ReceiverWithoutDomainIsLoggedAndNothingIsSent()
        {
            using (var host = new SmtpHost())
            {
                Fill(host.Port);
                Get<TextBox>("toTextBox").Text = "not-an-address";
                Get<Button>("sendButton").PerformClick();

                Assert.Empty(host.Mails);
                Assert.NotEqual("", Get<TextBox>("logTextBox").Text);
                Assert.DoesNotContain("sent at", Get<TextBox>("logTextBox").Text);
            }
        }

        /// <summary>
        /// An xdg-open first on PATH notes what it is given; an exception window is noted and closed.
        /// </summary>
        [Fact]
        public void VisitWebsiteHandsTheAddressToXdgOpen()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mailino-xdg-" + Guid.NewGuid().ToString("N"));
            string args = Path.Combine(dir, "args");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$@\" > \"" + args + ".tmp\" && mv \"" + args + ".tmp\" \"" + args + "\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(dir, "xdg-open") + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            bool exceptionShown = false;
            EventHandler closeExceptions = (s, e) =>
            {
                foreach (ExceptionForm shown in Application.OpenForms.OfType<ExceptionForm>().ToList()) { exceptionShown = true; shown.Close(); }
            };
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            Application.Idle += closeExceptions;
            try
            {
                Get<ToolStripMenuItem>("visitWebsiteToolStripMenuItem").PerformClick();
                for (int i = 0; i < 100 && !File.Exists(args); i++) Thread.Sleep(100);

                Assert.False(exceptionShown);
                Assert.Equal("http://www.publisher.example/go.php?product=mailino\n", File.ReadAllText(args));
            }
            finally
            {
                Application.Idle -= closeExceptions;
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(dir, true);
            }
        }

        [Theory]
        [InlineData("serverTextBox", "Server must be defined.")]
        [InlineData("fromTextBox", "Sender must be defined.")]
        [InlineData("toTextBox", "Receiver must be defined.")]
        public void EmptyFieldStopsTheSendWithTheErrorProviderSet(string field, string error)
        {
            using (var host = new SmtpHost())
            {
                Fill(host.Port);
                Get<TextBox>(field).Text = " ";
                Get<Button>("sendButton").PerformClick();

                Assert.Equal(error, Get<ErrorProvider>("mainErrorProvider").GetError(Get<TextBox>(field)));
                Assert.Empty(host.Mails);
                Assert.Equal("", Get<TextBox>("logTextBox").Text);
            }
        }

        [Fact]
        public void SslSwitchesThePort()
        {
            CheckBox ssl = Get<CheckBox>("useSslCheckBox");
            NumericUpDown port = Get<NumericUpDown>("portNumeric");

            ssl.Checked = true;
            Assert.Equal(465, port.Value);
            ssl.Checked = false;
            Assert.Equal(25, port.Value);
        }

        [Fact]
        public void NewClearsTheFields()
        {
            Fill(2525);
            Get<CheckBox>("useSslCheckBox").Checked = true;
            Get<TextBox>("logTextBox").Text = "old log";
            Get<ToolStripMenuItem>("newToolStripMenuItem").PerformClick();

            foreach (string box in new[] { "serverTextBox", "userTextBox", "passwordTextBox", "fromTextBox", "toTextBox", "subjectTextBox", "bodyTextBox", "logTextBox" })
                Assert.Equal("", Get<TextBox>(box).Text);
            Assert.False(Get<CheckBox>("useSslCheckBox").Checked);
            Assert.Equal(25, Get<NumericUpDown>("portNumeric").Value);
        }
    }
}
