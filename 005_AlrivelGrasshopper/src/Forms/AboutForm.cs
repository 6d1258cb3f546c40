/*
 * On load, fills the about panel with assembly details, a web entry and the current licence.
 */
using System;
using System.Windows.Forms;

using Alrivel.Jade.Pebbles.Object;

namespace Alrivel.Grasshopper.Forms
{	
	partial class AboutForm : Form
	{		
		public AboutForm()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Escape also lands here, since this button is the form's CancelButton.
		/// </summary>
		void closeBtn_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		void AboutForm_Load(object sender, EventArgs e)
		{
			aboutControl.InfoText = AboutControl.GetFormatedAssemblyInfo(null);
			
			aboutControl.InfoText += AboutControl.CreateFormatedInfo("Web", "www.vendor.example");
			
			aboutControl.SetLicence(Program.CurrentLicense);
		}
	}
}
