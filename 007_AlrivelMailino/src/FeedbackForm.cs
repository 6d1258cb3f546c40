using System;
using System.Windows.Forms;
using Alrivel.Jade;

namespace Alrivel.Mailino {
	public partial class FeedbackForm : JadeForm {
		public FeedbackForm() {
			InitializeComponent();
		}

		private void sendButton_Click( object sender, EventArgs e ) {
			try {
				feedbackSender.SendByHttpPost( "http://www.vendor.example/direct.operation.php?submit=feedback" );
				Close();
			}
			catch ( Exception ex ) {
				ExceptionForm.ShowDialog( ex );
			}
		}
	}
}
