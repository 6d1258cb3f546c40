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
			// Controls without a Site are skipped, so a design-mode ancestor
			// above them is still found.
			for (Control p = control; p != null; p = p.Parent)
			{
				if (p.Site == null)
				{
					continue;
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
