using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Alrivel.Menhir.Env;

namespace Alrivel.Menhir.Base
{
	/// <summary>
	/// The update definition an update server offers: for each product and platform the version,
	/// the files of the update and the commands run before and after they are installed.
	/// <code>
	/// &lt;UpdateDefinition Version="1.0.0.0"&gt;
	///   &lt;Product Name="App" Version="1.2.0.0" Platform="Any" Licensing="None" WebUrl="http://..."&gt;
	///     &lt;List RootUrl="http://server/app"&gt;
	///       &lt;File Url="App.exe" ShaHash="..." Size="1024" DateTime="2020-01-31T12:00:00" Version="1.2.0.0" /&gt;
	///       &lt;File Url="docs.zip" Extract="true" /&gt;
	///     &lt;/List&gt;
	///     &lt;PreCommands&gt;&lt;WaitProcess Name="App.exe" State="Running" Message="Please close App." /&gt;&lt;/PreCommands&gt;
	///     &lt;PostCommands&gt;&lt;Execute File="App.exe" Arguments="-installed" Wait="false" /&gt;&lt;/PostCommands&gt;
	///   &lt;/Product&gt;
	/// &lt;/UpdateDefinition&gt;
	/// </code>
	/// Commands: ShowMessage (Text, Icon), Execute (File, Arguments, Wait), ExecuteScript (Name,
	/// Hidden, Wait; the script as element text), SetServiceState (Name, SequenceGroup,
	/// WaitTimeOut, State), WaitProcess (Name, State, Message).
	/// </summary>
	public class UpdateDefinition : IXmlSerializable
	{
		public enum ServiceStateKind
		{
			Running,
			Stopped,
			Paused,
			Continued
		}

		public enum ProcessStateKind
		{
			Running,
			Stopped
		}

		/// <summary>
		/// An element of the definition; it reads and writes its own element.
		/// </summary>
		public abstract class NodeBase : IXmlSerializable
		{
			public abstract string NodeName { get; }

			public XmlSchema GetSchema()
			{
				return (null);
			}

			public void ReadXml(XmlReader reader)
			{
				Read((XElement)XNode.ReadFrom(reader));
			}

			public void WriteXml(XmlWriter writer)
			{
				writer.WriteStartElement(NodeName);
				Write(writer);
				writer.WriteEndElement();
			}

			protected internal abstract void Read(XElement element);

			protected internal abstract void Write(XmlWriter writer);
		}

		public class ProductNode : NodeBase
		{
			public enum LicensingKind
			{
				None,
				Light
			}

			public const string ElementName = "Product";

			public ProductNode()
			{
				List = new ListNode();
				PreCommands = new CommandsNode("PreCommands");
				PostCommands = new CommandsNode("PostCommands");
			}

			public override string NodeName { get { return ElementName; } }

			public string Name { get; set; }

			public System.Version Version { get; set; }

			public PlatformKind Platform { get; set; }

			public string WebUrl { get; set; }

			public LicensingKind Licensing { get; set; }

			public ListNode List { get; set; }

			public CommandsNode PreCommands { get; set; }

			public CommandsNode PostCommands { get; set; }

			protected internal override void Read(XElement element)
			{
				Name = (string)element.Attribute("Name");
				Version = ParseVersion((string)element.Attribute("Version"));
				Platform = ParseEnum<PlatformKind>(element, "Platform");
				WebUrl = (string)element.Attribute("WebUrl");
				Licensing = ParseEnum<LicensingKind>(element, "Licensing");
				foreach (XElement child in element.Elements())
				{
					NodeBase node = child.Name == ListNode.ElementName ? List : child.Name == PreCommands.NodeName ? PreCommands : child.Name == PostCommands.NodeName ? (NodeBase)PostCommands : null;
					if (node == null)
					{
						throw new Exception(string.Format("Element {0} is unknown.", child.Name));
					}
					node.Read(child);
				}
			}

			protected internal override void Write(XmlWriter writer)
			{
				WriteAttribute(writer, "Name", Name);
				WriteAttribute(writer, "Version", Version);
				WriteAttribute(writer, "Platform", Platform);
				WriteAttribute(writer, "WebUrl", WebUrl);
				WriteAttribute(writer, "Licensing", Licensing);
				List.WriteXml(writer);
				PreCommands.WriteXml(writer);
				PostCommands.WriteXml(writer);
			}
		}

		public class ListNode : NodeBase
		{
			public const string ElementName = "List";

			public ListNode()
			{
				Files = new List<FileNode>();
			}

			public override string NodeName { get { return ElementName; } }

			/// <summary>
			/// The URL the file URLs are relative to (used by HTTP servers).
			/// </summary>
			public string RootUrl { get; set; }

			public List<FileNode> Files { get; set; }

			protected internal override void Read(XElement element)
			{
				RootUrl = (string)element.Attribute("RootUrl");
				foreach (XElement child in element.Elements())
				{
					if (child.Name != FileNode.ElementName)
					{
						throw new Exception(string.Format("Element {0} is unknown.", child.Name));
					}
					var file = new FileNode();
					file.Read(child);
					Files.Add(file);
				}
			}

			protected internal override void Write(XmlWriter writer)
			{
				WriteAttribute(writer, "RootUrl", RootUrl);
				Files.ForEach(file => file.WriteXml(writer));
			}
		}

		/// <summary>
		/// A file of the update. The local file is kept when it matches the first of ShaHash (the
		/// Updater's file hash), DateTime, Size or Version that is given; Extract unzips it.
		/// </summary>
		public class FileNode : NodeBase
		{
			public const string ElementName = "File";

			public override string NodeName { get { return ElementName; } }

			public string Url { get; set; }

			public string ShaHash { get; set; }

			public DateTime? DateTime { get; set; }

			public long? Size { get; set; }

			public System.Version Version { get; set; }

			public bool? Extract { get; set; }

			protected internal override void Read(XElement element)
			{
				Url = (string)element.Attribute("Url");
				ShaHash = (string)element.Attribute("ShaHash");
				DateTime = (DateTime?)element.Attribute("DateTime");
				Size = (long?)element.Attribute("Size");
				Version = ParseVersion((string)element.Attribute("Version"));
				Extract = (bool?)element.Attribute("Extract");
			}

			protected internal override void Write(XmlWriter writer)
			{
				WriteAttribute(writer, "Url", Url);
				WriteAttribute(writer, "ShaHash", ShaHash);
				WriteAttribute(writer, "DateTime", DateTime);
				WriteAttribute(writer, "Size", Size);
				WriteAttribute(writer, "Version", Version);
				WriteAttribute(writer, "Extract", Extract);
			}
		}

		public class CommandsNode : NodeBase
		{
			private static readonly Dictionary<string, Func<CommandBaseNode>> _commandTypes = new Dictionary<string, Func<CommandBaseNode>>
			{
				{ ShowMessageNode.ElementName, () => new ShowMessageNode() },
				{ ExecuteNode.ElementName, () => new ExecuteNode() },
				{ ExecuteScriptNode.ElementName, () => new ExecuteScriptNode() },
				{ SetServiceStateNode.ElementName, () => new SetServiceStateNode() },
				{ WaitProcessNode.ElementName, () => new WaitProcessNode() },
			};

			private readonly string _nodeName;

			public CommandsNode(string nodeName)
			{
				_nodeName = nodeName;
				Commands = new List<CommandBaseNode>();
			}

			public override string NodeName { get { return _nodeName; } }

			public List<CommandBaseNode> Commands { get; set; }

			protected internal override void Read(XElement element)
			{
				foreach (XElement child in element.Elements())
				{
					Func<CommandBaseNode> create;
					if (!_commandTypes.TryGetValue(child.Name.LocalName, out create))
					{
						throw new Exception(string.Format("Element {0} is unknown.", child.Name));
					}
					CommandBaseNode command = create();
					command.Read(child);
					Commands.Add(command);
				}
			}

			protected internal override void Write(XmlWriter writer)
			{
				Commands.ForEach(command => command.WriteXml(writer));
			}
		}

		public abstract class CommandBaseNode : NodeBase
		{
		}

		public class ShowMessageNode : CommandBaseNode
		{
			/// <summary>
			/// Named after the MessageBoxIcon values.
			/// </summary>
			public enum IconKind
			{
				None,
				Information,
				Warning,
				Error,
				Question
			}

			public const string ElementName = "ShowMessage";

			public override string NodeName { get { return ElementName; } }

			public string Text { get; set; }

			public IconKind Icon { get; set; }

			protected internal override void Read(XElement element)
			{
				Text = (string)element.Attribute("Text");
				Icon = ParseEnum<IconKind>(element, "Icon");
			}

			protected internal override void Write(XmlWriter writer)
			{
				WriteAttribute(writer, "Text", Text);
				WriteAttribute(writer, "Icon", Icon);
			}
		}

		public class ExecuteNode : CommandBaseNode
		{
			public const string ElementName = "Execute";

			public override string NodeName { get { return ElementName; } }

			/// <summary>
			/// Relative to the installation folder.
			/// </summary>
			public string File { get; set; }

			/// <summary>
			/// May hold {AppBase}, {InstallBase} and {LocalDownloadBase}.
			/// </summary>
			public string Arguments { get; set; }

			public bool Wait { get; set; }

			protected internal override void Read(XElement element)
			{
				File = (string)element.Attribute("File");
				Arguments = (string)element.Attribute("Arguments");
				Wait = (bool?)element.Attribute("Wait") ?? false;
			}

			protected internal override void Write(XmlWriter writer)
			{
				WriteAttribute(writer, "File", File);
				WriteAttribute(writer, "Arguments", Arguments);
				WriteAttribute(writer, "Wait", Wait);
			}
		}

		public class ExecuteScriptNode : CommandBaseNode
		{
			public const string ElementName = "ExecuteScript";

			public override string NodeName { get { return ElementName; } }

			/// <summary>
			/// The file name the script is written to in the download folder.
			/// </summary>
			public string Name { get; set; }

			/// <summary>
			/// The script; it may hold {AppBase}, {InstallBase} and {LocalDownloadBase}.
			/// </summary>
			public string Data { get; set; }

			public bool Hidden { get; set; }

			public bool Wait { get; set; }

			protected internal override void Read(XElement element)
			{
				Name = (string)element.Attribute("Name");
				Hidden = (bool?)element.Attribute("Hidden") ?? false;
				Wait = (bool?)element.Attribute("Wait") ?? false;
				Data = element.Value;
			}

			protected internal override void Write(XmlWriter writer)
			{
				WriteAttribute(writer, "Name", Name);
				WriteAttribute(writer, "Hidden", Hidden);
				WriteAttribute(writer, "Wait", Wait);
				writer.WriteCData(Data ?? string.Empty);
			}
		}

		public class SetServiceStateNode : CommandBaseNode
		{
			public const string ElementName = "SetServiceState";

			public override string NodeName { get { return ElementName; } }

			public string Name { get; set; }

			public string SequenceGroup { get; set; }

			/// <summary>
			/// Seconds to wait for the state.
			/// </summary>
			public int? WaitTimeOut { get; set; }

			public ServiceStateKind State { get; set; }

			protected internal override void Read(XElement element)
			{
				Name = (string)element.Attribute("Name");
				SequenceGroup = (string)element.Attribute("SequenceGroup");
				WaitTimeOut = (int?)element.Attribute("WaitTimeOut");
				State = ParseEnum<ServiceStateKind>(element, "State");
			}

			protected internal override void Write(XmlWriter writer)
			{
				WriteAttribute(writer, "Name", Name);
				WriteAttribute(writer, "SequenceGroup", SequenceGroup);
				WriteAttribute(writer, "WaitTimeOut", WaitTimeOut);
				WriteAttribute(writer, "State", State);
			}
		}

		public class WaitProcessNode : CommandBaseNode
		{
			public const string ElementName = "WaitProcess";

			public override string NodeName { get { return ElementName; } }

			public string Name { get; set; }

			/// <summary>
			/// The state that makes the Updater ask the user (Message) until it changes.
			/// </summary>
			public ProcessStateKind State { get; set; }

			public string Message { get; set; }

			protected internal override void Read(XElement element)
			{
				Name = (string)element.Attribute("Name");
				State = ParseEnum<ProcessStateKind>(element, "State");
				Message = (string)element.Attribute("Message");
			}

			protected internal override void Write(XmlWriter writer)
			{
				WriteAttribute(writer, "Name", Name);
				WriteAttribute(writer, "State", State);
				WriteAttribute(writer, "Message", Message);
			}
		}

		public System.Version Version { get; set; }

		public List<ProductNode> Products { get; set; }

		public UpdateDefinition()
		{
			this.Version = new System.Version(1, 0, 0, 0);
			this.Products = new List<ProductNode>();
		}

		/// <summary>
		/// The product of that name for the platform, else the one for any platform.
		/// </summary>
		public ProductNode FindProduct(string name, PlatformKind platform)
		{
			List<ProductNode> products = this.Products.FindAll(x => StringHelper.IsSame(x.Name, name));
			return products.Find(x => x.Platform == platform) ?? products.Find(x => x.Platform <= PlatformKind.Any || platform <= PlatformKind.Any);
		}

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return (null);
		}

		public void ReadXml(XmlReader reader)
		{
			var element = (XElement)XNode.ReadFrom(reader);
			this.Version = ParseVersion((string)element.Attribute("Version")) ?? this.Version;
			foreach (XElement child in element.Elements())
			{
				if (child.Name != ProductNode.ElementName)
				{
					throw new Exception(string.Format("Element {0} is unknown.", child.Name));
				}
				var product = new ProductNode();
				product.Read(child);
				this.Products.Add(product);
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			WriteAttribute(writer, "Version", this.Version);
			this.Products.ForEach(product => product.WriteXml(writer));
		}
		#endregion

		#region serialization methods
		public static void Serialize(string file, UpdateDefinition definition)
		{
			XmlSerializer ser = new XmlSerializer(typeof(UpdateDefinition));

			using (System.IO.FileStream fs = System.IO.File.Create(file))
			{
				ser.Serialize(fs, definition);
			}
		}

		public static UpdateDefinition Deserialize(XmlReader reader)
		{
			XmlSerializer ser = new XmlSerializer(typeof(UpdateDefinition));

			return (UpdateDefinition)ser.Deserialize(reader);
		}

		private static System.Version ParseVersion(string value)
		{
			return string.IsNullOrEmpty(value) ? null : new System.Version(value);
		}

		private static T ParseEnum<T>(XElement element, string name) where T : struct
		{
			string value = (string)element.Attribute(name);
			return string.IsNullOrEmpty(value) ? default(T) : (T)Enum.Parse(typeof(T), value, true);
		}

		private static void WriteAttribute(XmlWriter writer, string name, object value)
		{
			if (value == null)
			{
				return;
			}
			if (value is DateTime)
			{
				writer.WriteAttributeString(name, LocklistDefinition.SerializeDateTime((DateTime)value));
			}
			else if (value is bool)
			{
				writer.WriteAttributeString(name, XmlConvert.ToString((bool)value));
			}
			else
			{
				writer.WriteAttributeString(name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
		#endregion
	}
}
