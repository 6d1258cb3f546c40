using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Xml;

namespace Alrivel.Menhir.Config
{
	/// <summary>
	/// Settings kept in XML files. The public properties of a derived class marked
	/// [ApplicationScopedSetting] are kept in a file beside the program, those marked
	/// [UserScopedSetting] in a file of the same name in the user's application data folder.
	/// In each file the values stand under an element named after the section, so that several
	/// settings classes share one file. A property without a stored value gets its
	/// [DefaultSettingValue] on Load. [CdataSetting], [Base64EncodedSetting] and
	/// [ObjectSerializedSetting] choose how a value is written.
	/// </summary>
	public abstract class XmlSettingsBase
	{
		public const string DefaultExtension = ".cfgx";
		private const string RootTag = "Settings";

		private readonly string _section;

		/// <summary>
		/// The section is named after the class.
		/// </summary>
		protected XmlSettingsBase() : this(null)
		{
		}

		protected XmlSettingsBase(string section)
		{
			_section = XmlConvert.EncodeLocalName(string.IsNullOrEmpty(section) ? GetType().Name : section);
		}

		/// <summary>
		/// Raised for a property whose value could not be loaded or saved. Unless a handler sets
		/// Handled, the failure is written to the trace log.
		/// </summary>
		public event EventHandler<SettingsExceptionEventArgs> Error;

		/// <summary>
		/// The product name of the program with the extension ".cfgx".
		/// </summary>
		public string SettingsFileName
		{
			get { return StringHelper.GetValueOrDefault(XmlHelper.StripIllegalTagChars(AssemblyHelper.GetProduct())) + DefaultExtension; }
		}

		private string ApplicationSettingsFilePath
		{
			get { return Path.Combine(Path.GetDirectoryName(AssemblyHelper.PeakAssembly.Location), SettingsFileName); }
		}

		private string UserSettingsFilePath
		{
			get { return Path.Combine(AssemblyHelper.GetAppDataPath(Environment.SpecialFolder.ApplicationData, false), SettingsFileName); }
		}

		/// <summary>
		/// Reads every setting from its file, or sets its default value when the file holds none.
		/// </summary>
		public void Load()
		{
			XmlElement applicationSection = GetSection(LoadDocument(ApplicationSettingsFilePath), false);
			XmlElement userSection = GetSection(LoadDocument(UserSettingsFilePath), false);
			foreach (PropertyInfo property in GetSettingProperties())
			{
				try
				{
					XmlElement section = IsApplicationScoped(property) ? applicationSection : userSection;
					XmlElement element = section?[property.Name];
					if (element != null)
					{
						property.SetValue(this, ReadValue(property, element.InnerText));
					}
					else
					{
						var defaultValue = (DefaultSettingValueAttribute)Attribute.GetCustomAttribute(property, typeof(DefaultSettingValueAttribute));
						if (defaultValue != null)
						{
							property.SetValue(this, ConvertFromString(property.PropertyType, defaultValue.Value));
						}
					}
				}
				catch (Exception ex)
				{
					OnError(property, ex);
				}
			}
		}

		/// <summary>
		/// Writes the application settings beside the program and the user settings to the
		/// user's file.
		/// </summary>
		public void Save()
		{
			Save(ApplicationSettingsFilePath);
		}

		/// <summary>
		/// Writes the application settings to the given file and the user settings to the
		/// user's file. Other sections in the files are kept.
		/// </summary>
		public void Save(string applicationSettingsFilePath)
		{
			SaveScope(applicationSettingsFilePath, true);
			SaveScope(UserSettingsFilePath, false);
		}

		private void SaveScope(string filePath, bool applicationScope)
		{
			XmlDocument document = null;
			XmlElement section = null;
			foreach (PropertyInfo property in GetSettingProperties())
			{
				if (IsApplicationScoped(property) != applicationScope)
				{
					continue;
				}
				if (document == null)
				{
					document = LoadDocument(filePath) ?? new XmlDocument();
					section = GetSection(document, true);
				}
				try
				{
					XmlElement element = section[property.Name];
					if (element != null)
					{
						section.RemoveChild(element);
					}
					object value = property.GetValue(this);
					if (value == null)
					{
						continue;
					}
					element = document.CreateElement(property.Name);
					string text = WriteValue(property, value);
					if (Attribute.IsDefined(property, typeof(CdataSettingAttribute)))
					{
						element.AppendChild(document.CreateCDataSection(text));
					}
					else
					{
						element.InnerText = text;
					}
					section.AppendChild(element);
				}
				catch (Exception ex)
				{
					OnError(property, ex);
				}
			}
			if (document != null)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
				document.Save(filePath);
			}
		}

		private void OnError(PropertyInfo property, Exception exception)
		{
			var args = new SettingsExceptionEventArgs(property, exception);
			Error?.Invoke(this, args);
			if (!args.Handled)
			{
				TraceLog.Exception(string.Format("Setting {0} of {1}", property.Name, _section), exception);
			}
		}

		private PropertyInfo[] GetSettingProperties()
		{
			return Array.FindAll(GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance),
				p => p.CanRead && p.CanWrite && Attribute.IsDefined(p, typeof(SettingAttribute)));
		}

		private static bool IsApplicationScoped(PropertyInfo property)
		{
			return Attribute.IsDefined(property, typeof(ApplicationScopedSettingAttribute));
		}

		/// <summary>
		/// The document of the file; null when there is none or it cannot be read.
		/// </summary>
		private static XmlDocument LoadDocument(string filePath)
		{
			if (!File.Exists(filePath))
			{
				return null;
			}
			try
			{
				var document = new XmlDocument();
				document.Load(filePath);
				return document;
			}
			catch (Exception ex)
			{
				TraceLog.IgnoreException("the settings file " + filePath + " cannot be read", ex);
				return null;
			}
		}

		private XmlElement GetSection(XmlDocument document, bool create)
		{
			if (document == null)
			{
				return null;
			}
			XmlElement root = document.DocumentElement;
			if (root == null || root.Name != RootTag)
			{
				if (!create)
				{
					return null;
				}
				document.RemoveAll();
				root = (XmlElement)document.AppendChild(document.CreateElement(RootTag));
			}
			XmlElement section = root[_section];
			if (section == null && create)
			{
				section = (XmlElement)root.AppendChild(document.CreateElement(_section));
			}
			return section;
		}

		private static string WriteValue(PropertyInfo property, object value)
		{
			if (Attribute.IsDefined(property, typeof(ObjectSerializedSettingAttribute)))
			{
				using (var stream = new MemoryStream())
				{
					new BinaryFormatter().Serialize(stream, value);
					return Convert.ToBase64String(stream.ToArray());
				}
			}
			string text = TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value);
			if (Attribute.IsDefined(property, typeof(Base64EncodedSettingAttribute)))
			{
				return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
			}
			return text;
		}

		private static object ReadValue(PropertyInfo property, string text)
		{
			if (Attribute.IsDefined(property, typeof(ObjectSerializedSettingAttribute)))
			{
				using (var stream = new MemoryStream(Convert.FromBase64String(text)))
				{
					return new BinaryFormatter().Deserialize(stream);
				}
			}
			if (Attribute.IsDefined(property, typeof(Base64EncodedSettingAttribute)))
			{
				text = Encoding.UTF8.GetString(Convert.FromBase64String(text));
			}
			return ConvertFromString(property.PropertyType, text);
		}

		private static object ConvertFromString(Type type, string text)
		{
			return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
		}
	}
}
