using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Alrivel.MailNotifyer;
using Alrivel.MailNotifyer.Properties;
using Security.Tests.Shared;
using Xunit;

namespace MailNotifyer.Tests
{
    /// <summary>
    /// One POP3 server with a box holding two mails (anna) and an empty one (bert), and the user
    /// settings and DPAPI keys in a temp folder.
    /// </summary>
    public sealed class NotifyerFixture : IDisposable
    {
        private readonly string _configHome = Path.Combine(Path.GetTempPath(), "notifyer-config-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string _oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        internal readonly DovecotPop3Server Server;

        public NotifyerFixture()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _configHome);
            Server = new DovecotPop3Server(
                ("anna", "secret", new[] { "Subject: one\r\n\r\nfirst\r\n", "Subject: two\r\n\r\nsecond\r\n" }),
                ("bert", "letmein", new string[0]));
        }

        public void Dispose()
        {
            Server.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _oldDataHome);
            if (Directory.Exists(_configHome))
                Directory.Delete(_configHome, true);
        }
    }

    public class MainFormTests : IClassFixture<NotifyerFixture>, IDisposable
    {
        private readonly NotifyerFixture _fixture;
        private readonly List<MainForm> _forms = new List<MainForm>();

        public MainFormTests(NotifyerFixture fixture)
        {
            _fixture = fixture;
            // The user's private-use answer, then the program's own licence check.
            Settings.Default.AgreementAccepted = true;
            Settings.Default.IsCommercialUse = false;
            Assert.True(Program.CheckLicence());
        }

        public void Dispose()
        {
            foreach (MainForm form in _forms)
            {
                Field<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
                form.Dispose();
            }
        }

        private static T Field<T>(MainForm form, string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static T Control<T>(MainForm form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void Pump()
        {
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        /// <summary>
        /// The start as Application.Run does it: the form shows once and hides into the tray.
        /// </summary>
        private MainForm Start()
        {
            var form = new MainForm();
            _forms.Add(form);
            form.Show();
            Pump();
            Assert.False(form.Visible);
            return form;
        }

        /// <summary>
        /// Opens the settings from the tray menu, fills in the account and confirms with OK.
        /// </summary>
        private void Configure(MainForm form, string user, string password, bool useSsl = false, decimal interval = 10)
        {
            Field<ToolStripMenuItem>(form, "settingsToolStripMenuItem").PerformClick();
            Pump();
            Assert.True(form.Visible);
            Control<TextBox>(form, "serverTb").Text = "127.0.0.1";
            Control<TextBox>(form, "usernameTb").Text = user;
            Control<TextBox>(form, "passwordTb").Text = password;
            Control<NumericUpDown>(form, "portNumeric").Value = _fixture.Server.Port;
            Control<CheckBox>(form, "useSslCheck").Checked = useSsl;
            Control<NumericUpDown>(form, "intervalNumeric").Value = interval;
            Control<Button>(form, "okBtn").PerformClick();
            Pump();
            Assert.False(form.Visible);
        }

        /// <summary>
        /// The texts of the tray balloons (Mono shows each as a window) that the action opens.
        /// </summary>
        private static string[] NewBalloons(Action action)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            action();
            Pump();
            return Application.OpenForms.Cast<Form>()
                .Where(f => f.GetType().Name == "BalloonWindow" && !before.Contains(f))
                .Select(f => f.Text).ToArray();
        }

        private static void Tick(MainForm form)
        {
            Timer timer = Field<Timer>(form, "intervalTimer");
            typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
        }

        private static string NewMessages(int count)
        {
            return string.Format(Resources.NewMessages, count);
        }

        [Fact]
        public void CheckNowReportsTheMailsInTheBalloonAndAnEmptyBoxNone()
        {
            MainForm form = Start();
            ToolStripMenuItem checkNow = Field<ToolStripMenuItem>(form, "checkNowToolStripMenuItem");

            Configure(form, "anna", "secret");
            Assert.Equal(new[] { NewMessages(2) }, NewBalloons(checkNow.PerformClick));
            Assert.Equal(NewMessages(2), Field<NotifyIcon>(form, "notifyIcon").Text);

            Configure(form, "bert", "letmein");
            Assert.Equal(new[] { Resources.NoMessages }, NewBalloons(checkNow.PerformClick));
            Assert.Equal(Resources.NoMessages, Field<NotifyIcon>(form, "notifyIcon").Text);
        }

        [Fact]
        public void TimerChecksAtTheSetIntervalAndStaysSilentWhileNothingChanged()
        {
            MainForm form = Start();
            Configure(form, "anna", "secret", interval: 2);
            Timer timer = Field<Timer>(form, "intervalTimer");
            Assert.True(timer.Enabled);
            Assert.Equal(2 * 60 * 1000, timer.Interval);

            Assert.Equal(new[] { NewMessages(2) }, NewBalloons(() => Tick(form)));
            // The same count again stays silent, and the tray menu stays usable.
            Assert.Empty(NewBalloons(() => Tick(form)));
            Assert.True(Field<ToolStripMenuItem>(form, "checkNowToolStripMenuItem").Enabled);
            Assert.True(Field<ToolStripMenuItem>(form, "settingsToolStripMenuItem").Enabled);

            // An empty box shows no balloon on a timer check, only the tray text.
            Configure(form, "bert", "letmein", interval: 2);
            Assert.Empty(NewBalloons(() => Tick(form)));
            Assert.Equal(Resources.NoMessages, Field<NotifyIcon>(form, "notifyIcon").Text);
        }

        [Fact]
        public void SettingsFormSavesTheAccountAndTheProtectedPasswordThatTheCheckDecodes()
        {
            MainForm form = Start();
            Configure(form, "anna", "secret", useSsl: true, interval: 5);
            Settings.Default.Reload();
            Assert.Equal("127.0.0.1", Settings.Default.Pop3Server);
            Assert.Equal("anna", Settings.Default.Pop3User);
            Assert.Equal(_fixture.Server.Port, Settings.Default.Pop3Port);
            Assert.True(Settings.Default.Pop3UseSsl);
            Assert.Equal(5m, Settings.Default.Interval);
            byte[] stored = Convert.FromBase64String(Settings.Default.Pop3Password);
            Assert.NotEqual("secret", Encoding.UTF8.GetString(stored));
            Assert.Equal("secret", Encoding.UTF8.GetString(ProtectedData.Unprotect(stored, null, DataProtectionScope.CurrentUser)));

            Configure(form, "anna", "secret");
            Settings.Default.Reload();
            Assert.False(Settings.Default.Pop3UseSsl);

            // A new start reads the stored password back and checks with it.
            MainForm restarted = Start();
            Assert.Equal("secret", Control<TextBox>(restarted, "passwordTb").Text);
            Assert.Equal(new[] { NewMessages(2) },
                NewBalloons(Field<ToolStripMenuItem>(restarted, "checkNowToolStripMenuItem").PerformClick));
        }

        [Fact]
        public void CancelDiscardsTheEditAndTheSettingsShowTheSavedUserAgain()
        {
            MainForm form = Start();
            Configure(form, "anna", "secret");
            ToolStripMenuItem settings = Field<ToolStripMenuItem>(form, "settingsToolStripMenuItem");
            settings.PerformClick();
            Pump();
            Control<TextBox>(form, "usernameTb").Text = "bert";
            Control<Button>(form, "cancelBtn").PerformClick();
            Pump();

            settings.PerformClick();
            Pump();
            Assert.Equal("anna", Control<TextBox>(form, "usernameTb").Text);
            Control<Button>(form, "okBtn").PerformClick();
            Settings.Default.Reload();
            Assert.Equal("anna", Settings.Default.Pop3User);
        }

        [Fact]
        public void WrongPasswordShowsTheErrorPopupAndStopsTheTimer()
        {
            MainForm form = Start();
            Configure(form, "anna", "wrong");
            Assert.True(Field<Timer>(form, "intervalTimer").Enabled);

            Assert.Empty(NewBalloons(Field<ToolStripMenuItem>(form, "checkNowToolStripMenuItem").PerformClick));
            NotifyForm popup = Field<NotifyForm>(form, "_popup");
            Assert.True(popup.Visible);
            Assert.Contains("-ERR", popup.Message);
            Assert.Equal(Resources.Error, Field<NotifyIcon>(form, "notifyIcon").Text);
            Assert.False(Field<Timer>(form, "intervalTimer").Enabled);
        }

        [Fact]
        public void AboutShowsProductVersionAndCopyrightInThePopup()
        {
            MainForm form = Start();
            Field<ToolStripMenuItem>(form, "aboutToolStripMenuItem").PerformClick();
            NotifyForm popup = Field<NotifyForm>(form, "_popup");
            Assert.True(popup.Visible);
            Assert.StartsWith("MailNotifyer " + typeof(MainForm).Assembly.GetName().Version, popup.Message);
            Assert.Contains("Copyright", popup.Message);
        }
    }
}
