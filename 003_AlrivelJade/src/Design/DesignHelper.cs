using System.Windows.Forms;

namespace Alrivel.Jade.Design
{
	public static class DesignHelper
	{
		/// <summary>
		/// Is the active control displayed in VisualStudio at design time?
		/// </summary>
		public static bool IsDesignerHosted(Control control)
		{
			// The search stops at the first control without a Site, so a design-mode ancestor
			// above it is not found.
			for (Control p = control; p != null; p = p.Parent)
			{
				if (p.Site == null)
				{
					return false;
				}
				if (p.Site.DesignMode)
				{
					return true;
				}
			}
			return false;
		}
	}
}
