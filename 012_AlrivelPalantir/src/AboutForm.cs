using System;
using System.Windows.Forms;
using Alrivel.Jade.Pebbles.Object;

namespace Alrivel.Palantir
{
    /// <summary>
    /// About dialog: assembly details, the web address and the current licence.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            aboutControl.InfoText = AboutControl.GetFormatedAssemblyInfo(null);
            aboutControl.InfoText += AboutControl.CreateFormatedInfo("Web", "www.vendor.example");
            aboutControl.SetLicence(Program.CurrentLicense);
        }
    }
}
