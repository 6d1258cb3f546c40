using System;
using System.Windows.Forms;
using Alrivel.Jade;
using Alrivel.Menhir.Log;

namespace Alrivel.Palantir
{
    /// <summary>
    /// Shows an exception; on close it can post the report to the vendor when the user ticks the box.
    /// </summary>
    public partial class ExceptionForm : JadeForm
    {
        public ExceptionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The send box starts unchecked; it stays hidden for exceptions the inspector never sends.
        /// </summary>
        public ExceptionForm(Exception ex, bool canSend)
            : this()
        {
            inspector.Exception = ex;

            if (inspector.IgnoreExceptionForSending)
            {
                sendCheck.Visible = sendCheck.Checked = false;
            }
            else
            {
                sendCheck.Visible = canSend;
                sendCheck.Checked = false;
            }
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ExceptionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!Debugging.IsDebugMode && sendCheck.Visible && sendCheck.Checked)
                {
                    inspector.SendByHttpPost("http://www.vendor.example/direct.operation.php?submit=exception");
                }
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        public static DialogResult ShowDialog(Exception ex)
        {
            return ShowDialog(ex, true);
        }

        public static DialogResult ShowDialog(Exception ex, bool canSend)
        {
            TraceLog.Exception(ex);
            return new ExceptionForm(ex, canSend).ShowDialog();
        }
    }
}
