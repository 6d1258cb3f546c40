/*
 * Settings page whose designer code binds each checkbox to an application setting.
 */
using System.Windows.Forms;

namespace Alrivel.Grasshopper.Controls
{
	public partial class SettingsControl : UserControl
	{
		public SettingsControl()
		{
			InitializeComponent();
		}
	}
}
