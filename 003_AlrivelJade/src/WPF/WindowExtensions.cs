/*
 * Sets a window's DialogResult, then closes it. Setting DialogResult throws
 * InvalidOperationException for a window not shown as a dialog. That exception is logged and
 * ignored, so Close still runs.
 */
using System;
using System.Windows;
using Alrivel.Menhir.Log;

namespace Alrivel.Jade.WPF
{
	public static class WindowExtensions
	{
		public static void CloseWithDialogResult(this Window self, bool? dialogResult)
		{
			try
			{
				self.DialogResult = dialogResult;
			}
			catch (InvalidOperationException e)
			{
				TraceLog.IgnoreException(e);
			}
			self.Close();
		}
	}
}
