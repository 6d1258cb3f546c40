using System;
using System.Windows.Forms;
using Alrivel.Jade;

namespace Alrivel.MailNotifyer
{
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
        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
  }
}
