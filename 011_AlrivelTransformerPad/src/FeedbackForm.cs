using System;
using System.Windows.Forms;
using Alrivel.Jade;

namespace Alrivel.TransformerPad {
    public partial class FeedbackForm : JadeForm {
        public FeedbackForm() {
            this.InitializeComponent();
        }

        /// <summary>
        /// The form closes only when the feedback was sent; an error shows the exception dialog.
        /// </summary>
        private void sendButton_Click(object sender, EventArgs e) {
            try {
                this.feedbackSender.SendByHttpPost("http://www.vendor.example/direct.operation.php?submit=feedback");
                this.Close();
            } catch (Exception ex) {
                ExceptionForm.ShowDialog(ex);
            }
        }
    }
}
