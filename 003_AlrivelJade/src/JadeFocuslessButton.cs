using System;
using System.Windows.Forms;

namespace Alrivel.Jade
{
	/// <summary>
	/// <see cref="JadeButton"/> with focus being canceled .
	/// </summary>
	public class JadeFocuslessButton : JadeButton
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public JadeFocuslessButton()
		{
			// Not Selectable, so the button is skipped by tab navigation and focus.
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
			// Answering mouse activation with no-activate lets the button be clicked without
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
