using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alrivel.Menhir;

namespace Alrivel.Jade.Pebbles.Object {
	/// <summary>
	/// Feedback entry: subject, optional mail address and message, posted together with Data
	/// through AlrivelFeedbacker.
	/// </summary>
	public class FeedbackSender : JadeUserControl {
		private JadePictureBox imageBox;
		private JadeLabel subjectLabel;
		private JadeTextBox subjectBox;
		private JadeLabel mailLabel;
		private JadeTextBox mailBox;
		private JadeLabel messageLabel;
		private JadeTextBox messageBox;

		public FeedbackSender() {

			this.InitializeComponent();
		}

		/// <summary>
		/// Extra text sent along with the feedback; the user does not see it.
		/// </summary>
		[Browsable(false)]
		public string Data { get; set; }

		[Category("Appearance"), Localizable(true)]
		public Image Image {
			get { return this.imageBox.Image; }
			set { this.imageBox.Image = value; }
		}

		/// <summary>
		/// Posts the entered feedback; AlrivelFeedbacker throws when subject and message are both
		/// empty or the post fails.
		/// </summary>
		public void SendByHttpPost(string sendWebAddress) {

			AlrivelFeedbacker feedbacker = new AlrivelFeedbacker {
				Subject = this.subjectBox.Text,
				Message = this.messageBox.Text,
				Mail = this.mailBox.Text,
				Data = this.Data
			};
			feedbacker.Send(sendWebAddress);
		}

		private void InitializeComponent() {
			this.imageBox = new JadePictureBox();
			this.subjectLabel = new JadeLabel();
			this.subjectBox = new JadeTextBox();
			this.mailLabel = new JadeLabel();
			this.mailBox = new JadeTextBox();
			this.messageLabel = new JadeLabel();
			this.messageBox = new JadeTextBox();
			this.SuspendLayout();
			// 
			// imageBox
			// 
			this.imageBox.Location = new Point(8, 8);
			this.imageBox.Name = "imageBox";
			this.imageBox.Size = new Size(48, 48);
			this.imageBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.imageBox.TabStop = false;
			// 
			// subjectLabel
			// 
			this.subjectLabel.Location = new Point(64, 8);
			this.subjectLabel.Name = "subjectLabel";
			this.subjectLabel.Size = new Size(200, 16);
			this.subjectLabel.Text = "Subject:";
			// 
			// subjectBox
			// 
			this.subjectBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.subjectBox.Location = new Point(64, 26);
			this.subjectBox.Name = "subjectBox";
			this.subjectBox.Size = new Size(328, 20);
			this.subjectBox.TabIndex = 0;
			// 
			// mailLabel
			// 
			this.mailLabel.Location = new Point(64, 52);
			this.mailLabel.Name = "mailLabel";
			this.mailLabel.Size = new Size(200, 16);
			this.mailLabel.Text = "Your e-mail (optional):";
			// 
			// mailBox
			// 
			this.mailBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.mailBox.Location = new Point(64, 70);
			this.mailBox.Name = "mailBox";
			this.mailBox.Size = new Size(328, 20);
			this.mailBox.TabIndex = 1;
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new Point(8, 98);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new Size(200, 16);
			this.messageLabel.Text = "Message:";
			// 
			// messageBox
			// 
			this.messageBox.AcceptsReturn = true;
			this.messageBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.messageBox.Location = new Point(8, 116);
			this.messageBox.Multiline = true;
			this.messageBox.Name = "messageBox";
			this.messageBox.ScrollBars = ScrollBars.Vertical;
			this.messageBox.Size = new Size(384, 158);
			this.messageBox.TabIndex = 2;
			// 
			// FeedbackSender
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.imageBox);
			this.Controls.Add(this.subjectLabel);
			this.Controls.Add(this.subjectBox);
			this.Controls.Add(this.mailLabel);
			this.Controls.Add(this.mailBox);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.messageBox);
			this.Name = "FeedbackSender";
			this.Size = new Size(400, 282);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
