/*
 * Carries an exception tied to one settings property to event handlers, with a settable Handled
 * flag that starts false.
 */
using System;
using System.Reflection;

namespace Alrivel.Menhir.Config
{
	public class SettingsExceptionEventArgs : EventArgs
	{
		public PropertyInfo Property { get; private set; }
		public Exception Exception { get; private set; }
		public bool Handled { get; set; }

		public SettingsExceptionEventArgs(PropertyInfo property, Exception exception)
		{
			Property = property;
			Exception = exception;
		}
	}
}
