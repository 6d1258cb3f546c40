using System;
using System.Windows.Forms;
using Alrivel.Jade.Pebbles.Object;

namespace Alrivel.Mailino {
    public partial class AboutForm : Form {
        public AboutForm() {
            this.InitializeComponent();
        }

        private void closeBtn_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// The info text is the formatted assembly info followed by a Web line. The licence shown
        /// is Program.CurrentLicense.
        /// </summary>
        private void AboutForm_Load(object sender, EventArgs e) {
            this.aboutControl.InfoText = AboutControl.GetFormatedAssemblyInfo(null);
            this.aboutControl.InfoText += AboutControl.CreateFormatedInfo("Web", "www.vendor.example");
            this.aboutControl.SetLicence(Program.CurrentLicense);
        }
    }
}
