/*
 * Sends one mail message from the values typed into the form, using a Mailer built from the
 * server, port, user, password, SSL flag and timeout fields, and writes either a confirmation or
 * the chain of exception messages into the read-only log box. On construction the status-strip
 * messages and the banner are hidden and a background worker runs an external updater to ask
 * whether updates exist; a positive answer reveals a status item that starts the updater and
 * closes the form. Validating handlers on the required boxes record errors in the error provider,
 * and the send handler refuses to run while any are set.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using Alrivel.Jade;
using Alrivel.Jade.Pebbles;
using Alrivel.Jade.Pebbles.Object;
using Alrivel.Menhir;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Text;
using Alrivel.Menhir.Utils;

namespace Alrivel.Mailino
{
    public partial class MainForm : JadeForm, ILicenceExpirationWarning
    {
        #region Construction

        /// <summary>
        /// The designer controls must exist before InitializeForm hides and starts them, so this
        /// order cannot be swapped.
        /// </summary>
        public MainForm()
        {
            this.InitializeComponent();

            this.InitializeForm();
        }

        /// <summary>
        /// Resolved next to the entry assembly, as the Updater folder's Updater.exe; both the
        /// update check and the install item test that this file exists first.
        /// </summary>
        private string UpdateApplicationPath
        {
            get { return IOHelper.MultiPathCombine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Updater", "Updater.exe"); }
        }

        /// <summary>
        /// Hides both status items and their drop-down so that only ShowLicenceWarning or
        /// ShowNewUpdateAvailableWarning can reveal them; the update check runs on the worker
        /// because it waits for an external process.
        /// </summary>
        private void InitializeForm()
        {
            // reset
            this.newUpdatesAvailableStatusItem.Visible = false;
            this.expirationMessageStatusItem.Visible = false;
            
            // new updates?
            this.messageDropDownButton.Visible = false;
            this.StopAdvertising();
            this.checkForUpdatesWorker.RunWorkerAsync();
        }

        public void StopAdvertising()
        {
            this.webBanner.Visible = false;
            this.webBanner.Stop();
        }

        /// <summary>
        /// Failures while reloading the image list go to TraceLog and are ignored, so the banner
        /// then keeps whatever visibility it had before.
        /// </summary>
        public void StartAdvertising()
        {
            // start advertising
            try
            {
                // Emptying the list first means repeated calls start from a fresh set of images.
                this.webBanner.WebImages.Clear();
                this.webBanner.FillWebImages(new Uri("http://www.publisher.example/go.php?request=advdef"));
                this.webBanner.Visible = true;

                this.webBanner.IntervalSeconds = 60;
                this.webBanner.Start();
            }
            catch (Exception ex) { TraceLog.IgnoreException(ex); }
        }

        #endregion


        #region Events

        private void sendButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors left by the Validating handlers stop the send before the log is cleared
                // or the cursor changes.
                if (this.mainErrorProvider.HasErrors(this, true)) return;

                this.Cursor = Cursors.WaitCursor;
                this.logTextBox.Clear();

                // The timeout box allows at most 999,999,999, which fits in an int; its default is
                // 60000.
                Mailer mailer = new Mailer(this.serverTextBox.Text, Convert.ToInt32(this.portNumeric.Value), this.userTextBox.Text, this.passwordTextBox.Text, this.useSslCheckBox.Checked, (int)this.timeoutNumeric.Value);
                mailer.Send(this.fromTextBox.Text, this.toTextBox.Text, this.subjectTextBox.Text, this.bodyTextBox.Text);

                this.logTextBox.Text = String.Format(Properties.Resources.SentMailInfo, this.fromTextBox.Text, this.toTextBox.Text, DateTime.Now);
            }
            catch (Exception ex)
            {
                // Appends every message down the InnerException chain, one per line; an outer
                // exception with one inner gives two lines.
                for (Exception inner = ex; inner != null; inner = inner.InnerException)
                    this.logTextBox.Text += inner.Message + Environment.NewLine;
            }
            finally
            {
                // Restores the cursor whether the send succeeded or threw.
                this.Cursor = Cursors.Default;
            }
        }

        private void useSslCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Overwrites any port the user typed: checked gives 465, unchecked gives 25.
            this.portNumeric.Value = this.useSslCheckBox.Checked ? 465 : 25;
        }

        /// <summary>
        /// Restores the designer defaults; if SSL was on, unchecking it raises CheckedChanged,
        /// which sets port 25 again.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.serverTextBox.Text = String.Empty;
            this.portNumeric.Value = 25;
            this.useSslCheckBox.Checked = false;
            this.userTextBox.Text = String.Empty;
            this.passwordTextBox.Text = String.Empty;
            this.fromTextBox.Text = String.Empty;
            this.toTextBox.Text = String.Empty;
            this.subjectTextBox.Text = String.Empty;
            this.bodyTextBox.Text = String.Empty;
            this.logTextBox.Text = String.Empty;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void qToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AboutForm().ShowDialog();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AboutForm().ShowDialog();
        }

        private void serverTextBox_Validating(object sender, CancelEventArgs e)
        {
            this.SetErrorOnNotEmptyText(sender as Control, "Server must be defined.");
        }

        private void userTextBox_Validating(object sender, CancelEventArgs e)
        {
            this.SetErrorOnNotEmptyText(sender as Control, "User must be defined.");
        }

        private void fromTextBox_Validating(object sender, CancelEventArgs e)
        {
            this.SetErrorOnNotEmptyText(sender as Control, "Sender must be defined.");
        }

        private void toTextBox_Validating(object sender, CancelEventArgs e)
        {
            this.SetErrorOnNotEmptyText(sender as Control, "Receiver must be defined.");
        }

        /// <summary>
        /// Clears the old mark first so a corrected field loses it; whitespace-only text counts as
        /// empty, so "  " gets the error. The event is never cancelled, so focus can still leave
        /// the box.
        /// </summary>
        private void SetErrorOnNotEmptyText(Control control, string errorText)
        {
            if (control != null)
            {
                this.mainErrorProvider.SetError(control, String.Empty);
                if (control.Text.Trim() == String.Empty) this.mainErrorProvider.SetError(control, errorText);
            }
        }

        #endregion

        /// <summary>
        /// Days are truncated toward zero, so 2.9 days shows as 2.
        /// </summary>
        public void ShowLicenceWarning(TimeSpan delta)
        {
            // show
            this.expirationMessageStatusItem.Visible = true;
            this.expirationMessageStatusItem.Text = String.Format("Your licence will expire in {0} days.", (int)delta.TotalDays);
            this.messageDropDownButton.Visible = true;
        }

        public void ShowNewUpdateAvailableWarning()
        {
            // show
            this.newUpdatesAvailableStatusItem.Visible = true;
            this.messageDropDownButton.Visible = true;
        }

        /// <summary>
        /// Blocks until the updater exits; exit code 2 means updates exist, and any other code or a
        /// missing updater gives false. It runs on the worker thread.
        /// </summary>
        private bool HasNewUpdates()
        {
            if (File.Exists(this.UpdateApplicationPath))
            {
                Process updtProcess = Process.Start(this.UpdateApplicationPath, "-hasupdates -silent");
                updtProcess.WaitForExit();
                return (updtProcess.ExitCode == 2);
            }

            return false;
        }

        private void newUpdatesAvailableStatusItem_Click(object sender, EventArgs e)
        {
            // install new updates
            try
            {
                if (File.Exists(this.UpdateApplicationPath))
                {
                    // The current process id goes to the updater with -waitpid; the form closes
                    // afterwards even when no updater file was found.
                    Process.Start(this.UpdateApplicationPath, "-waitpid:" + Process.GetCurrentProcess().Id);
                }

                this.Close();
            }
            catch (Exception ex) { ExceptionForm.ShowDialog(ex); }
        }

        private void expirationMessageStatusItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A swallowed exception leaves e.Result null, so the completed handler shows no warning.
        /// </summary>
        private void checkForUpdatesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // check new updates
            try
            {
                e.Result = this.HasNewUpdates();
            }
            catch (Exception ex) { TraceLog.IgnoreException(ex); }
        }

        private void checkForUpdatesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread, where the warning may change the form's controls.
            if (e.Error == null && e.Result is true) this.ShowNewUpdateAvailableWarning();
        }

        /// <summary>
        /// Manual.pdf is looked for beside the entry assembly; any failure to open it is shown in
        /// the exception dialog.
        /// </summary>
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // show manual
            try
            {
                string manual = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Manual.pdf");
                ProcessManager.Start(manual);
            }
            catch (Exception ex) { ExceptionForm.ShowDialog(ex); }
        }

        private void visitWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // show website
            try { ProcessManager.Start("http://www.publisher.example/go.php?product=mailino"); }
            catch (Exception ex) { ExceptionForm.ShowDialog(ex); }
        }

        private void sendFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // feedback
            try { new FeedbackForm().ShowDialog(); }
            catch (Exception ex) { ExceptionForm.ShowDialog(ex); }
        }

        private void upgradeLicenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // upgrade licence
            try
            {
                // The banner is stopped only when the upgrade reports success.
                if (Program.UpgradeLicence()) this.StopAdvertising();
            }
            catch (Exception ex) { ExceptionForm.ShowDialog(ex); }
        }
    }
}
