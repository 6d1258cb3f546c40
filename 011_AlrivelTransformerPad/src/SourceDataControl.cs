/*
 * Supplies the transform's source input as a stream under the key SourceStream, taken from
 * whichever tab is selected. The text tab edits content in a rich text box through MainForm's
 * open, save and reorganize helpers. The large-file tab opens a chosen file and shows it in a
 * viewer. That file's stream is kept in a field, reused across Parameters reads and rewound to the
 * start each time, while the text tab gives a new UTF-8 memory stream on every read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Alrivel.TransformerPad {
    public partial class SourceDataControl : Jade.JadeUserControl, IParameterable {
        private string _hugeSourcePath = string.Empty;

        public SourceDataControl() {
            this.InitializeComponent();
        }

        private void sourceNew_Click(object sender, EventArgs e) {
            this.sourceBox.Text = string.Empty;
        }

        private void sourceOpen_Click(object sender, EventArgs e) {
            // If OpenContent returns null, the current text is kept.
            this.sourceBox.Text = MainForm.OpenContent() ?? this.sourceBox.Text;
        }

        private void sourceSave_Click(object sender, EventArgs e) {
            MainForm.SaveContent(this.sourceBox.Text);
        }

        /// <summary>
        /// Any exception from reorganizing is swallowed and the text stays unchanged.
        /// </summary>
        private void sourceTryReorganize_Click(object sender, EventArgs e) {
            try {
                this.sourceBox.Text = MainForm.ReorganizeXmlContent(this.sourceBox.Text);
            } catch (Exception) {
                // ignore
            }
        }

        private void hugeSourceOpenBtn_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            DialogResult dr = ofd.ShowDialog();

            if (dr == DialogResult.OK) {
                this._hugeSourcePath = ofd.FileName;

                this.EnsureHugeSourceIsOpen(true);

                this.hugeFileViewer.LoadFile(this._hugeSourcePath);
            }
        }

        Stream _hugeSourceStream;
        /// <summary>
        /// Reopens the file when there is no stream yet, the stream can no longer be read, or
        /// forceReopen is true, and disposes the old stream first.
        /// </summary>
        private void EnsureHugeSourceIsOpen(bool forceReopen) {
            if (this._hugeSourceStream == null || !this._hugeSourceStream.CanRead || forceReopen) {
                if (this._hugeSourceStream != null) {
                    this._hugeSourceStream.Dispose();
                }
                this._hugeSourceStream = File.OpenRead(this._hugeSourcePath);
            }
        }

        public Dictionary<string, object> Parameters {
            get {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                if (this.sourceTabControl.SelectedTab == this.sourcePage) {
                    byte[] inputBuff = Encoding.UTF8.GetBytes(this.sourceBox.Text);
                    parameters["SourceStream"] = new MemoryStream(inputBuff);
                } else {
                    this.EnsureHugeSourceIsOpen(false);

                    this._hugeSourceStream.Seek(0, SeekOrigin.Begin);

                    parameters["SourceStream"] = this._hugeSourceStream;
                }

                return parameters;
            }
        }

        public void SetExample(string example) {
            this.sourceBox.Text = example;
        }
    }
}
