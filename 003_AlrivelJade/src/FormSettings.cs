using Alrivel.Menhir.Config;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;

namespace Alrivel.Jade
{
	/// <summary>
	/// Form settings. window size and location is saved and manageed in this class.
	/// It's implemented in GDI+ coordinate.
	/// </summary>
	public class FormSettings : XmlSettingsBase
	{
		/// <summary>
		/// The section name selects where these values are kept in the per-user XML settings.
		/// </summary>
		public FormSettings( string sectionName ) : base( sectionName ) { }

		/// <summary>
		/// The maximized state of the form.
		/// </summary>
		[UserScopedSetting]
		public bool Maximized
		{
			get;
			set;
		}

		/// <summary>
		/// Size of the form.
		/// </summary>
		[UserScopedSetting]
		public Size Size
		{
			get;
			set;
		}

		/// <summary>
		/// Location of the form, using GDI+ coordinate (validate desktop size is width= <see cref="System.Windows.Forms.Screen.PrimaryScreen"/>.Bounds.Width, height=<see cref="System.Windows.Forms.SystemInformation"/>.VirtualScreen.Height
		/// and the screen has only single monitor)
		/// </summary>
		[UserScopedSetting]
		public Point Location
		{
			get;
			set;
		}

		/// <summary>
		/// Simple string data to be saved by settings.
		/// </summary>
		[UserScopedSetting, Base64EncodedSetting]
		public string Data
		{
			get;
			set;
		}

		/// <summary>
		/// Simple string data to be saved by settings.
		/// </summary>
		[UserScopedSetting, ObjectSerializedSetting]
		public List<BookSettingsEntry> Book
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Entry of extensive book settings.
	/// </summary>
	[Serializable]
	public class BookSettingsEntry
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public BookSettingsEntry() { }

		/// <summary>
		/// Constructor that initializes all properties.
		/// </summary>
		/// <param name="owner"><see cref="Owner"/></param>
		/// <param name="name"><see cref="Name"/></param>
		/// <param name="value"><see cref="Value"/></param>
		public BookSettingsEntry( string owner, string name, object value ) : this()
		{
			Owner = owner;
			Name = name;
			Value = value;
		}

		/// <summary>
		/// Owner of the setting entry.
		/// </summary>
		public string Owner
		{
			get;
			set;
		}

		/// <summary>
		/// Name of the setting entry.
		/// </summary>
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Value of the setting entry.
		/// </summary>
		public object Value
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Query for a list of <see cref="BookSettingsEntry"/>.
	/// </summary>
	public class BookSettingsQuery
	{
		/// <summary>
		/// List of <see cref="BookSettingsEntry"/>.
		/// </summary>
		public List<BookSettingsEntry> Entries
		{
			get;
			private set;
		}

		/// <summary>
		/// Create an instance of BookSettingsQuery.
		/// </summary>
		/// <param name="entries"></param>
		public BookSettingsQuery( List<BookSettingsEntry> entries )
		{
			Entries = entries;
		}

		/// <summary>
		/// Ensure an entry of BookSettingsEntry with specified <paramref name="owner"/> and <paramref name="name"/>
		/// is create and added to list. If an entry is found with both key, it's returned. Create and adding
		/// a new entry otherwise.
		/// </summary>
		/// <param name="owner"><see cref="BookSettingsEntry.Owner"/></param>
		/// <param name="name"><see cref="BookSettingsEntry.Name"/></param>
		/// <returns></returns>
		public BookSettingsEntry Ensure( string owner, string name )
		{
			// Entries are matched on both Owner and Name; only the first match is used if
			// duplicates exist.
			var entry = Get( owner, name );

			if ( entry == null )
			{
				// A new entry starts with a null Value.
				entry = new BookSettingsEntry( owner, name, null );
				Entries.Add( entry );
			}

			return entry;
		}

		/// <summary>
		/// Get and entry of BookSettingsEntry with specified <paramref name="owner"/> and <paramref name="name"/>
		/// if is exists, null otherwise.
		/// If not found, null is returned.
		/// </summary>
		/// <param name="owner"><see cref="BookSettingsEntry.Owner"/></param>
		/// <param name="name"><see cref="BookSettingsEntry.Name"/></param>
		/// <returns></returns>
		public BookSettingsEntry Get( string owner, string name )
		{
			return Entries.Find( x => ( x.Owner == owner && x.Name == name ) );
		}

		/// <summary>
		/// Test if entry with specified
		/// <paramref name="owner"/> and <paramref name="name"/> is exists.
		/// </summary>
		/// <param name="owner"><see cref="BookSettingsEntry.Owner"/></param>
		/// <param name="name"><see cref="BookSettingsEntry.Name"/></param>
		/// <returns></returns>
		public bool Exists( string owner, string name )
		{
			return Entries.Exists( x => ( x.Owner == owner && x.Name == name ) );
		}
	}
}
