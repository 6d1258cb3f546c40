using System;
using System.Windows.Forms;

namespace Alrivel.Jade
{
	/// <summary>
	/// <see cref="JadePanel"/> with focus being canceled .
	/// </summary>
	public class JadeFocuslessPanel : JadePanel
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public JadeFocuslessPanel()
		{
			// Not Selectable, so the panel never receives focus.
			SetStyle( ControlStyles.Selectable, false );
		}

		public override bool Focused
		{
			get
			{
				return false;
			}
		}

		protected override void DefWndProc( ref Message m )
		{
			// Answering mouse activation with no-activate lets the panel be clicked without
			// activating its window.
			if ( m.Msg == 0x21 )
			{// WM_MOUSEACTIVATE
				m.Result = (IntPtr)NativeWindowWin32.MA_NOACTIVATE;
			}
			else
				base.DefWndProc( ref m );
		}
	}
}
