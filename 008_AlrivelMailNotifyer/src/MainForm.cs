/*
 * Runs a tray-resident mail checker whose form doubles as its settings window. A timer tick or the
 * "check now" item calls ExecuteCheck, which reads the saved settings, counts messages on the POP3
 * server through Pop3Client, and shows a tray balloon when the count differs from the last one
 * reported. Any error goes through ShowException, which also stops the timer until OK restarts it.
 * Closing normally only hides the form, and the password is stored encrypted for the current
 * Windows user.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;

using Alrivel.Jade;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Net;

namespace Alrivel.MailNotifyer
{
  public partial class MainForm : JadeForm
  {
    private const int DefaultAutoCloseSeconds = 10;
    /// <summary>
    /// Starts at -1 so the first check always reports; the balloon-closed handler sets it back to
    /// -1 so the next tick reports again even if the count is unchanged.
    /// </summary>
    private int _lastMessagesCount = -1;
    private NotifyForm _popup = new NotifyForm();

    private string UpdateApplicationPath
    {
      get
      {
        return IOHelper.MultiPathCombine(
          Path.GetDirectoryName(Assembly.GetEntryAssembly().Location),
          "Updater", "Updater.exe");
      }
    }

    public MainForm()
    {
      InitializeComponent();
      
      // Must run after InitializeComponent, because it uses intervalTimer and passwordTb, which
      // that method creates.
      InitializeForm();
    }

    private void InitializeForm()
    {      
      SetTimerInterval();

      if (Properties.Settings.Default.AutoClose)
      {
        _popup.AutoCloseSeconds = DefaultAutoCloseSeconds;
      }

      // A stored password that is not valid Base64 makes DecodePassword throw; it is logged and
      // ignored, leaving the password box empty.
      try
      {
        passwordTb.Text = 
          DecodePassword(Properties.Settings.Default.Pop3Password);
      }
      catch (Exception ex)
      {
        TraceLog.IgnoreException(ex);
      }
    }

    private static string EncodePassword(string password)
    {
      byte[] plain = System.Text.Encoding.UTF8.GetBytes(password);
      // Encrypts with DPAPI for the current user, so the stored value can only be decrypted under
      // the same Windows account.
      return Convert.ToBase64String(
        ProtectedData.Protect(plain, null, DataProtectionScope.CurrentUser));
    }

    private static string DecodePassword(string stored)
    {
      byte[] data = Convert.FromBase64String(stored);
      // An empty stored string decodes to zero bytes and returns an empty password without trying
      // to decrypt.
      if (data.Length == 0)
      {
        return String.Empty;
      }
      try
      {
        data = ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);
      }
      catch (CryptographicException)
      {
        // value saved by earlier versions holds the UTF-8 bytes directly
      }
      return System.Text.Encoding.UTF8.GetString(data);
    }
      
    #region programmatics closing
    /// <summary>
    /// While false, FormClosing cancels the close and hides the form; exit, the updater path and
    /// the two window messages below set it so a real close goes through.
    /// </summary>
    bool _canClose = false;

    protected override void WndProc(ref Message m)
    {
      // Either of these two message codes lets the next close proceed instead of being turned into
      // a hide.
      if (m.Msg == 0x11 || m.Msg == 0x16)
      {
        _canClose = true;
      }

      base.WndProc(ref m);
    }
    #endregion

    #region timers
    private void intervalTimer_Tick(object sender, EventArgs e)
    {
      ExecuteCheck(false);
    }

    private void SetTimerInterval()
    {
      // Interval is in minutes, with 10 minutes used when it is zero or less; for example Interval
      // 5 gives 5 * 60 * 1000 = 300000 ms.
      intervalTimer.Interval = 10 * 60 * 1000;
      if (Properties.Settings.Default.Interval > 0)
      {
        intervalTimer.Interval =
          Convert.ToInt32(Properties.Settings.Default.Interval) * 60 * 1000;
      }
      intervalTimer.Enabled = true;
    }
    #endregion

    #region checking
    private void ExecuteCheck(bool showPopUpInEveryCase)
    {
      notifyIcon.Text = Properties.Resources.Running;
      // The menu items are disabled while the check runs, because it blocks the UI thread and must
      // not be started again from the menu.
      checkNowToolStripMenuItem.Enabled = false;
      settingsToolStripMenuItem.Enabled = false;
      aboutToolStripMenuItem.Enabled = false;

      try
      {
        // Balloon timeout in milliseconds: one hour normally, 10 seconds with auto-close on.
        int autoCloseTime = 60 * 60 * 1000;
        if (Properties.Settings.Default.AutoClose)
        {
          autoCloseTime = DefaultAutoCloseSeconds * 1000;
        }
        
        string server = Properties.Settings.Default.Pop3Server.Trim();
        int port = Convert.ToInt32(Properties.Settings.Default.Pop3Port);
        string user = Properties.Settings.Default.Pop3User.Trim();
        string password = DecodePassword(Properties.Settings.Default.Pop3Password);
        bool useSsl = Properties.Settings.Default.Pop3UseSsl;

        // A port of 0 is taken as the default POP3 port 110.
        if (port == 0) port = 110;

        if (server.Length == 0 || user.Length == 0 || password.Length == 0)
        {
          // Missing settings are raised as an exception so they reach the catch below, which shows
          // the message and stops the timer.
          throw new Exception(Properties.Resources.WrongSettings);
        }

        int messagesCount = GetNewMessages(server, port, useSsl, user, password);

        // Periodic checks stay silent when the count is unchanged; a manual check passes true and
        // always shows a balloon, including the no-messages one.
        if (!showPopUpInEveryCase && _lastMessagesCount == messagesCount)
        {
          //nothing to report
          return;
        }
        _lastMessagesCount = messagesCount;

        if (messagesCount != 0)
        {
          string message = String.Format(Properties.Resources.NewMessages, messagesCount);
          notifyIcon.Text = message;
          notifyIcon.ShowBalloonTip(
            autoCloseTime,
            Properties.Resources.NewMessageTitle,
            message,
            ToolTipIcon.Info);
        }
        else
        {          
          notifyIcon.Text = Properties.Resources.NoMessages;
          if (showPopUpInEveryCase)
          {
            notifyIcon.ShowBalloonTip(
              autoCloseTime,
              Properties.Resources.NoMessageTitle,
              Properties.Resources.NoMessages,
              ToolTipIcon.Info);
          }
        }
      }
      catch (Exception ex)
      {
        ShowException(ex);
      }
      finally
      {
        // The menu items are re-enabled on every path, the silent early return above included.
        checkNowToolStripMenuItem.Enabled = true;
        settingsToolStripMenuItem.Enabled = true;
        aboutToolStripMenuItem.Enabled = true;
      }
    }

    private void ShowException(Exception ex)
    {
      notifyIcon.Text = Properties.Resources.Error;
      _popup.Image = Properties.Resources.error48;
      _popup.Message = ex.Message;
      _popup.ShowByFadeIn();
      // Stopping the timer means no further automatic checks until OK calls SetTimerInterval
      // again; the menu handlers below also use this method, so their errors stop it too.
      intervalTimer.Enabled = false;
    }

    private int GetNewMessages(string server, int port, bool useSsl, string user, string password)
    {
      Pop3Client client = new Pop3Client(server, port, user, password);
      client.UseSsl = useSsl;
      try
      {
        client.Connect();

        var messages = client.ListMessages();

        return messages.Count;
      }
      finally
      {
        // Disconnect runs only if Connect succeeded, so a failed connection is not disconnected a
        // second time.
        if (client.Connected)
        {
          client.Disconnect();
        }
      }
    }
    #endregion

    #region gui
    private void okBtn_Click(object sender, EventArgs e)
    {
      // The bound settings already hold the edited values through OnPropertyChanged; only the
      // password, which has no binding, is encrypted and copied here before saving.
      Properties.Settings.Default.Pop3Password = EncodePassword(passwordTb.Text);
      Properties.Settings.Default.Save();
      Hide();

      SetTimerInterval();
      intervalTimer.Enabled = true;
    }

    private void cancelBtn_Click(object sender, EventArgs e)
    {
      // Reload discards edits the bindings already pushed into the settings with
      // OnPropertyChanged. Mono raises no PropertyChanged on Reload, so the bound controls read
      // the saved values back themselves.
      Properties.Settings.Default.Reload();
      // Every control with a settings binding must be in this list to show the reloaded value
      // again.
      foreach (Control control in new Control[] { serverTb, portNumeric, useSslCheck, usernameTb, intervalNumeric, autoCloseCheck })
        foreach (Binding binding in control.DataBindings)
          binding.ReadValue();
      Hide();
    }

    private void exitToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _canClose = true;
      Close();
    }

    private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Opacity = 100;
      Show();
    }
    #endregion
    #region startup
    private void checkNowToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ExecuteCheck(true);
    }

    private void MainForm_Shown(object sender, EventArgs e)
    {
      Hide();
    }
    #endregion

    private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
    {
      string appTitle = ((AssemblyProductAttribute)Assembly.GetExecutingAssembly().
        GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;

      string copyright = ((AssemblyCopyrightAttribute)Assembly.GetExecutingAssembly().
        GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;

      string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
      string website = @"www.alrivel.ch";

      _popup.Image = Properties.Resources.Q48x48;
      // Format slot {3} places the version right after the product name on the first line.
      _popup.Message = String.Format("{0} {3}\n{1}\nWeb: {2}",
        appTitle, copyright, website, version);
      _popup.ShowByFadeIn();
    }

    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (_canClose)
      {
        _popup.Close();
        notifyIcon.Visible = false;
      }
      else
      {
        Hide();
        e.Cancel = true;
      }
    }

    private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      Opacity = 100;
      Show();
    }

    private void manualToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        string manualPath = Path.Combine(
          Path.GetDirectoryName(Assembly.GetEntryAssembly().Location),
          "Manual.pdf");
        
        Alrivel.Menhir.Utils.ProcessManager.Start(manualPath);
      }
      catch (Exception ex)
      {
        ShowException(ex);
      }  
    }

    private void visitWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        Alrivel.Menhir.Utils.ProcessManager.Start(@"http://www.alrivel.ch/go.php?product=mailnotifyer");
      }
      catch (Exception ex)
      {
        ShowException(ex);
      }
    }

    private void sendFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        new FeedbackForm().ShowDialog();
      }
      catch (Exception ex)
      {
        ShowException(ex);
      }
    }

    private void upgradeLicenceToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        Program.UpgradeLicence();
      }
      catch (Exception ex)
      {
        ShowException(ex);
      }
    }

    private void notifyIcon_BalloonTipClosed(object sender, EventArgs e)
    {
      try
      {
        _lastMessagesCount = -1;
      }
      catch (Exception ex)
      {
        ShowException(ex);
      }
    }

    private bool HasNewUpdates()
    {
      if (File.Exists(UpdateApplicationPath))
      {
        // Runs the updater synchronously and blocks the UI thread until it exits; an exit code of
        // 2 is the only result read as updates available.
        Process proc = Process.Start(UpdateApplicationPath, "-hasupdates -silent");
        proc.WaitForExit();

        return proc.ExitCode == 2;
      }
      else
      {
        return false;        
      }
    }

    private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (HasNewUpdates())
        {
          if (File.Exists(UpdateApplicationPath))
          {
            // The updater gets this process id, then _canClose is set so Close really ends the
            // application instead of hiding it.
            Process.Start(UpdateApplicationPath, "-waitpid:" + Process.GetCurrentProcess().Id);
            _canClose = true;
            Close();
          }
        }
        else
        {
          const int AutoCloseTime = 60 * 1000;
          notifyIcon.ShowBalloonTip(
            AutoCloseTime,
            Properties.Resources.NoNewUpdatesTitle,
            Properties.Resources.NoNewUpdates,
            ToolTipIcon.Info);
        }
      }
      catch (Exception ex)
      {
        // Update-check failures are only logged and never shown to the user or allowed to stop the
        // timer.
        TraceLog.IgnoreException(ex);
      }
    }
  }
}
