using Alrivel.Menhir.Base;
using Alrivel.Menhir.Config;
using System;
using System.Windows;

namespace Alrivel.Jade
{
	public class WindowSettingsViewModel : NotifyPropertyBase
	{
		#region implementation

		/// <summary>
		/// Null until Load is called; the properties throw until then, while Save just returns.
		/// </summary>
		private FormSettings _settings;

		#endregion implementation

		#region public properties

		/// <summary>
		/// Maximized state of the form.
		/// </summary>
		public bool Maximized
		{
			get
			{
				return _settings.Maximized;
			}
			set
			{
				_settings.Maximized = value;
			}
		}

		/// <summary>
		/// Size of the form. It's implemented in media unit, not GDI+.
		/// </summary>
		public Size Size
		{
			get
			{
				// Saved values are clamped on both read and write, so a size stored on a larger
				// screen is reduced when read back.
				return EnsureSize( _settings.Size.ConvertToDoubleSize() );
			}
			set
			{
				// Conversion to integers happens after clamping, so only the fitted size is
				// stored.
				_settings.Size = EnsureSize( value ).ConvertToIntegerSize();
			}
		}

		/// <summary>
		/// Location of the form. It's implemented in media unit, not GDI+.
		/// </summary>
		public Point Location
		{
			get
			{
				return EnsureLocation( _settings.Location.ConvertToDoublePoint() );
			}
			set
			{
				_settings.Location = EnsureLocation( value ).ConvertToIntegerPoint();
			}
		}

		#endregion public properties

		#region public methods

		/// <summary>
		/// Save size and location properties to file.
		/// </summary>
		public void Save()
		{
			if ( _settings != null )
			{
				_settings.Save();
			}
		}

		/// <summary>
		/// Load size and location properties from file.
		/// </summary>
		public void Load( string name )
		{
			// Load creates a new settings object each time, dropping any unsaved values from the
			// previous one.
			Assertor.CheckArgumentEmpty( "name", name );
			_settings = new FormSettings( name );
			_settings.Error += Settings_Error;
			_settings.Load();
		}

		#endregion public methods

		#region event handling

		private void Settings_Error( object sender, SettingsExceptionEventArgs e )
		{
			Alrivel.Menhir.Log.TraceLog.IgnoreException( String.Format( "Error on loading or saving property {0}.", e.Property.Name ), e.Exception );
			e.Handled = true;
		}

		#endregion event handling

		#region helper methods

		#region EnsureSize method

		/// <summary>
		/// It's totally a buggy manner when handling multi-monitor size change. For simplicity of the code,
		/// we just scale maximized size down to virtual screen size.
		/// </summary>
		/// <param name="size"></param>
		/// <returns></returns>
		private Size EnsureSize( Size size )
		{
			// Empty or non-positive sizes pass through unchanged; otherwise each side is capped
			// separately, so 3000x500 on a 1920x1080 screen becomes 1920x500.
			if ( size != Size.Empty && size.Width > 0 && size.Height > 0 )
			{
				var maxSize = Env.ScreenManager.CalcCompleteScreenSizeD();
				if ( size.Width > maxSize.Width || size.Height > maxSize.Height )
				{
					return new Size( Math.Min( size.Width, maxSize.Width ), Math.Min( size.Height, maxSize.Height ) );
				}
			}

			return size;
		}

		#endregion EnsureSize method

		#region EnsureLocation method

		/// <summary>
		/// Same as <see cref="EnsureSize"/>.
		/// </summary>
		/// <param name="location"></param>
		/// <returns></returns>
		private Point EnsureLocation( Point location )
		{
			// With more than one screen the location is returned unchanged; only single-screen
			// setups are checked.
			if ( !Env.ScreenManager.HasSingleScreen )
				return location;

			var zero = new Point( 0, 0 );
			if ( location != zero )
			{
				var maxSize = Env.ScreenManager.CalcCompleteScreenSizeD();

				var maxRect = new Rect( zero, maxSize );

				// A location outside the screen area resets to the origin so the window opens
				// visible.
				if ( !maxRect.Contains( location ) )
					return zero;
			}

			return location;
		}

		#endregion EnsureLocation method

		#endregion helper methods
	}
}
