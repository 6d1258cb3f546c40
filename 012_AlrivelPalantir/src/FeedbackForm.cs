using System;
using Alrivel.Jade;

namespace Alrivel.Palantir
{
    /// <summary>
    /// Feedback dialog: the text is posted to the vendor's feedback address.
    /// </summary>
    public partial class FeedbackForm : JadeForm
    {
        public FeedbackForm()
        {
            InitializeComponent();
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            try
            {
                feedbackSender.SendByHttpPost("http://www.vendor.example/direct.operation.php?submit=feedback");
                Close();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }
    }
}
