using Alrivel.Menhir.Log;
using System;
using System.Windows;

namespace Alrivel.Jade
{
	/// <summary>
	/// Automatically save and load window's status( maximized, width and height) for WPF.
	/// Window's name is used as section name for settings.
	/// </summary>
	/// <example>
	/// This sample shows a typical use:
	/// <code>
	/// public partial class MainWindow : Window
	/// {
	///     private WindowSettingsController _settingsController;
	///
	///     public MainWindow()
	///     {
	///         InitializeComponent();
	///         _settingsController = new WindowSettingsController( this );
	///     }
	///
	///     private void Window_LayoutUpdated( object sender, EventArgs e )
	///     {
	///         _settingsController.Load();
	///     }
	///
	///     protected override void OnClosing( CancelEventArgs e )
	///     {
	///         _settingsController.Save();
	///     }
	/// }
	/// </code>
	/// </example>
	public class WindowSettingsController
	{
		#region constants

		private const string SettingSectionNamePostfix = "Wnd";

		#endregion constants

		#region private fields

		private readonly Window _wnd;
		private readonly WindowSettings _settings;

		#endregion private fields

		#region public methods

		/// <summary>
		/// Create an instance of WindowSettingController.
		/// </summary>
		/// <param name="wnd">Wpf window</param>
		public WindowSettingsController( Window wnd )
		{
			_wnd = wnd;

			// A window with no Name gets no settings, so Save and Load both do nothing for it.
			if ( !string.IsNullOrEmpty( _wnd.Name ) )
			{
				// The section name is the window Name plus "Wnd"; a window named "Main" uses
				// section "MainWnd".
				_settings = new WindowSettings( _wnd.Name + SettingSectionNamePostfix );

				_settings.Error += Settings_Error;

				// Stored values are read once here, so Load only applies what was on file when the
				// controller was built.
				_settings.Load();
			}
		}

		/// <summary>
		/// Save current wpf window status.
		/// </summary>
		public void Save()
		{
			if ( _settings == null )
				return;

			_settings.Maximized = ( _wnd.WindowState == WindowState.Maximized );

			// Width and Height are only recorded in the normal state, so the last restored size
			// survives a save made while maximized or minimized.
			if ( !_settings.Maximized && _wnd.WindowState != WindowState.Minimized )
			{
				// Non-positive or NaN sizes are skipped and the previous stored value is kept.
				if ( _wnd.Width > 0 )
					_settings.Width = _wnd.Width;

				if ( _wnd.Height > 0 )
					_settings.Height = _wnd.Height;
			}

			_settings.Save();
		}

		/// <summary>
		/// Loday previous window status and apply to the wpf window.
		/// </summary>
		public void Load()
		{
			if ( _settings == null )
				return;

			try
			{
				// When maximized, the stored size is left untouched so it can still be used after
				// un-maximizing.
				if ( _settings.Maximized )
				{
					_wnd.WindowState = WindowState.Maximized;
				}
				else
				{
					// A stored size of zero, which is the default before the first save, leaves
					// the window's own size in place.
					if ( _settings.Width > 0 )
						_wnd.Width = _settings.Width;

					if ( _settings.Height > 0 )
						_wnd.Height = _settings.Height;
				}
			}
			catch ( Exception e )
			{
				TraceLog.IgnoreException( e );
			}
		}

		#endregion public methods

		#region event handling

		private void Settings_Error( object sender, Alrivel.Menhir.Config.SettingsExceptionEventArgs e )
		{
			TraceLog.IgnoreException( string.Format( "Error on loading or saving property {0}.", e.Property.Name ), e.Exception );
			// Marking the error handled keeps a bad property from aborting the whole load or save;
			// it is only traced.
			e.Handled = true;
		}

		#endregion event handling
	}
}
