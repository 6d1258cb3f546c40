using System;
using System.Windows.Forms;
using Alrivel.Jade;
using Alrivel.Jade.Pebbles.Object;
using Alrivel.Menhir.Log;

namespace Alrivel.Mailino {
    public partial class ExceptionForm : JadeForm {
        #region constructor

        public ExceptionForm() {
            this.InitializeComponent();
        }


        /// <summary>
        /// If the inspector marks the exception as not for sending, the checkbox stays hidden
        /// whatever canSend says. Either way it starts unchecked, overriding the designer's checked
        /// default.
        /// </summary>
        public ExceptionForm(Exception ex, bool canSend)
            : this() {
            this.inspector.Exception = ex;
            if (this.inspector.IgnoreExceptionForSending) {
                this.sendCheck.Visible = this.sendCheck.Checked = false;
            } else {
                this.sendCheck.Visible = canSend;
                this.sendCheck.Checked = false;
            }
        }
        #endregion

        #region event handler member

        private void closeBtn_Click(object sender, EventArgs e) {
            this.Close();
        }
        #endregion

        #region static show member

        public static void Show(Exception ex) {
            Show(ex, true);
        }

        /// <summary>
        /// Every Show and ShowDialog overload logs the exception to TraceLog before building the
        /// form.
        /// </summary>
        public static void Show(Exception ex, bool canSend) {
            TraceLog.Exception(ex);
            new ExceptionForm(ex, canSend).Show();
        }

        public static void Show(Exception ex, IWin32Window owner) {
            Show(ex, owner, true);
        }

        public static void Show(Exception ex, IWin32Window owner, bool canSend) {
            TraceLog.Exception(ex);
            new ExceptionForm(ex, canSend).Show(owner);
        }

        public static DialogResult ShowDialog(Exception ex) {
            return ShowDialog(ex, true);
        }

        public static DialogResult ShowDialog(Exception ex, bool canSend) {
            TraceLog.Exception(ex);
            return new ExceptionForm(ex, canSend).ShowDialog();
        }

        public static DialogResult ShowDialog(Exception ex, IWin32Window owner) {
            return ShowDialog(ex, owner, true);
        }

        public static DialogResult ShowDialog(Exception ex, IWin32Window owner, bool canSend) {
            TraceLog.Exception(ex);
            return new ExceptionForm(ex, canSend).ShowDialog(owner);
        }
        #endregion

        /// <summary>
        /// Sending happens on close, never in debug mode, and only when the checkbox is both
        /// visible and checked. Any failure is logged as ignored so the form still closes.
        /// </summary>
        private void ExceptionForm_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                if (!Debugging.IsDebugMode) {
                    if (this.sendCheck.Visible && this.sendCheck.Checked) {
                        this.inspector.SendByHttpPost("http://www.vendor.example/direct.operation.php?submit=exception");
                    }
                }
            } catch (Exception ex) {
                TraceLog.IgnoreException(ex);
            }
        }
    }
}
