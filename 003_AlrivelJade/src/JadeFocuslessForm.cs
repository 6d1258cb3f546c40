/*
 * Form that never takes focus: borderless, not selectable, shown without activation, always
 * reporting unfocused, and answering mouse activation with no-activate, so clicking it leaves the
 * current window active.
 */
using System;
using System.Windows.Forms;

namespace Alrivel.Jade
{
	/// <summary>
	/// <see cref="JadeForm"/> with focus being canceled .
	/// </summary>
	public class JadeFocuslessForm : JadeForm
	{
		#region constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public JadeFocuslessForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			SetStyle( ControlStyles.Selectable, false );
		}

		#endregion constructor

		protected override bool ShowWithoutActivation
		{
			get
			{
				return true;
			}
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
			// Only the commented mouse-activate message is intercepted; all others take the
			// default path.
			if ( m.Msg == 0x21 )
			{// WM_MOUSEACTIVATE
				m.Result = (IntPtr)NativeWindowWin32.MA_NOACTIVATE;
			}
			else
				base.DefWndProc( ref m );
		}
	}
}
