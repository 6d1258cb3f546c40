using System;
using System.Drawing;
using System.Windows.Forms;
using Alrivel.Jade;

namespace Alrivel.Internal.MessageBoxForms
{
    /// <summary>
    /// Modal licence dialog shown by LicenceAgreementForm: the licence text, an accept check box,
    /// the private and commercial use choice, OK and Cancel. OK is enabled only while the accept
    /// box is ticked.
    /// </summary>
    public class LicenceAgreementDialog : JadeForm
    {
        public LicenceAgreementDialog(bool showUsageChoice)
        {
            InitializeComponent();

            privateUseRadioButton.Visible = showUsageChoice;
            commercialUseRadioButton.Visible = showUsageChoice;
        }

        public string LicenceText
        {
            get { return licenceTextBox.Text; }
            set { licenceTextBox.Text = value; }
        }

        public string AcceptText
        {
            get { return acceptCheckBox.Text; }
            set { acceptCheckBox.Text = value; }
        }

        public string PrivateUseText
        {
            get { return privateUseRadioButton.Text; }
            set { privateUseRadioButton.Text = value; }
        }

        public string CommercialUseText
        {
            get { return commercialUseRadioButton.Text; }
            set { commercialUseRadioButton.Text = value; }
        }

        public bool Accepted
        {
            get { return acceptCheckBox.Checked; }
        }

        public bool CommercialUse
        {
            get { return commercialUseRadioButton.Checked; }
        }

        private void acceptCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            okButton.Enabled = acceptCheckBox.Checked;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.licenceTextBox = new JadeTextBox();
            this.acceptCheckBox = new JadeCheckBox();
            this.privateUseRadioButton = new JadeRadioButton();
            this.commercialUseRadioButton = new JadeRadioButton();
            this.okButton = new JadeButton();
            this.cancelButton = new JadeButton();
            this.SuspendLayout();
            // 
            // licenceTextBox
            // 
            this.licenceTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.licenceTextBox.Location = new Point(12, 12);
            this.licenceTextBox.Multiline = true;
            this.licenceTextBox.Name = "licenceTextBox";
            this.licenceTextBox.ReadOnly = true;
            this.licenceTextBox.ScrollBars = ScrollBars.Vertical;
            this.licenceTextBox.Size = new Size(456, 226);
            this.licenceTextBox.TabIndex = 0;
            // 
            // acceptCheckBox
            // 
            this.acceptCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.acceptCheckBox.Location = new Point(12, 248);
            this.acceptCheckBox.Name = "acceptCheckBox";
            this.acceptCheckBox.Size = new Size(456, 22);
            this.acceptCheckBox.TabIndex = 1;
            this.acceptCheckBox.CheckedChanged += new EventHandler(this.acceptCheckBox_CheckedChanged);
            // 
            // privateUseRadioButton
            // 
            this.privateUseRadioButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.privateUseRadioButton.Checked = true;
            this.privateUseRadioButton.Location = new Point(30, 276);
            this.privateUseRadioButton.Name = "privateUseRadioButton";
            this.privateUseRadioButton.Size = new Size(438, 22);
            this.privateUseRadioButton.TabIndex = 2;
            this.privateUseRadioButton.TabStop = true;
            // 
            // commercialUseRadioButton
            // 
            this.commercialUseRadioButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.commercialUseRadioButton.Location = new Point(30, 302);
            this.commercialUseRadioButton.Name = "commercialUseRadioButton";
            this.commercialUseRadioButton.Size = new Size(438, 22);
            this.commercialUseRadioButton.TabIndex = 3;
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Enabled = false;
            this.okButton.Location = new Point(312, 336);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 26);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(393, 336);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 26);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            // 
            // LicenceAgreementDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(480, 374);
            this.Controls.Add(this.licenceTextBox);
            this.Controls.Add(this.acceptCheckBox);
            this.Controls.Add(this.privateUseRadioButton);
            this.Controls.Add(this.commercialUseRadioButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenceAgreementDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private JadeTextBox licenceTextBox;
        private JadeCheckBox acceptCheckBox;
        private JadeRadioButton privateUseRadioButton;
        private JadeRadioButton commercialUseRadioButton;
        private JadeButton okButton;
        private JadeButton cancelButton;

        #endregion
    }
}
