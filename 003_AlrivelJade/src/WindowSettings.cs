using Alrivel.Menhir.Config;
using System;
using System.Configuration;
using System.Linq;

namespace Alrivel.Jade
{
	/// <summary>
	/// Window settings for WPF windows.
	/// It extends from <see cref="XmlSettingsBase"/>, so you can save and load
	/// window status by invoking <see cref="XmlSettingsBase.Save"/> and <see cref="XmlSettingsBase.Load"/>.
	/// Moreover, each propery with attribute <see cref="UserScopedSettingAttribute"/> is serialized and
	/// saved in xml file.
	/// </summary>
	public class WindowSettings : XmlSettingsBase
	{
		#region constructor

		/// <summary>
		/// Create an instance of <see cref="WindowSettings"/>.
		/// You can invoke <see cref="XmlSettingsBase.Save"/> to save all user settings in file
		/// with this method. 
		/// </summary>
		/// <param name="sectionName">Specified a section name in xml document.</param>
		public WindowSettings( String sectionName ) : base( sectionName ) { }

		#endregion constructor

		#region public properties

		/// <summary>
		/// Inidicate maximized or non.
		/// </summary>
		[UserScopedSetting]
		public bool Maximized
		{
			// Each property marked UserScopedSetting is persisted under the section name passed to
			// the constructor.
			get;
			set;
		}

		/// <summary>
		/// Window's width.
		/// </summary>
		[UserScopedSetting]
		public double Width
		{
			// Stored in WPF units as a double; zero means no size has been saved yet.
			get;
			set;
		}

		/// <summary>
		/// Window's height.
		/// </summary>
		[UserScopedSetting]
		public double Height
		{
			get;
			set;
		}

		#endregion public properties
	}
}
