using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Alrivel.Updater
{
    /// <summary>
    /// The window of an update run: the product's name, the current step and, after a failure, a
    /// link to the product's web page for a manual download.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly Label titleLabel = new Label();
        private readonly Label progressLabel = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly LinkLabel webLinkLabel = new LinkLabel();

        public ProgressForm()
        {
            SuspendLayout();
            titleLabel.Font = new Font(Font, FontStyle.Bold);
            titleLabel.Location = new Point(12, 12);
            titleLabel.Size = new Size(376, 20);
            progressLabel.Location = new Point(12, 38);
            progressLabel.Size = new Size(376, 34);
            progressBar.Location = new Point(12, 78);
            progressBar.Size = new Size(376, 18);
            progressBar.Style = ProgressBarStyle.Marquee;
            webLinkLabel.Location = new Point(12, 104);
            webLinkLabel.Size = new Size(376, 20);
            webLinkLabel.Visible = false;
            webLinkLabel.LinkClicked += WebLinkLabel_LinkClicked;
            Controls.AddRange(new Control[] { titleLabel, progressLabel, progressBar, webLinkLabel });
            ClientSize = new Size(400, 134);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Icon = Images.updater;
            Name = "ProgressForm";
            ResumeLayout(false);
        }

        public void SetTitleText(string text)
        {
            Text = text;
            titleLabel.Text = text;
        }

        public void SetProgressText(string text)
        {
            progressLabel.Text = text;
        }

        /// <summary>
        /// Stops the progress bar and offers the web page (when known) for a manual download.
        /// </summary>
        public void SetInErrorState(Uri webUrl)
        {
            progressBar.Style = ProgressBarStyle.Blocks;
            progressBar.Value = 0;
            progressLabel.ForeColor = Color.DarkRed;
            if (webUrl != null)
            {
                webLinkLabel.Text = webUrl.ToString();
                webLinkLabel.Tag = webUrl;
                webLinkLabel.Visible = true;
            }
        }

        private void WebLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Alrivel.Menhir.Utils.ProcessManager.Start(((Uri)webLinkLabel.Tag).ToString());
        }
    }
}
