using System.Windows.Forms;

namespace Alrivel.Jade
{
	/// <summary>
	/// Extension methdos for Label.
	/// </summary>
	public static class LabelExtension
	{
		/// <summary>
		/// In Label control, & character is treated as accelerator. I.e. the character following
		/// a & will be displayed as underlined.
		/// This method escape & to && before setting the Text property.
		/// </summary>
		/// <param name="value"></param>
		public static void SetTextAmpSafe( this Label control, string value )
		{
			// A null value leaves the existing text unchanged; "A&B" is shown as "A&&B" so the
			// ampersand is drawn, not underlined.
			if ( value != null )
				control.Text = value.Replace( "&", "&&" );
		}
	}
}
