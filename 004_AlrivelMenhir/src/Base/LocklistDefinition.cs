/*
 * Holds a versioned list of entries, each pairing a product and licence number with a reason, and
 * finds the entry that applies to a licence. Both classes implement IXmlSerializable by hand: the
 * list writes a Version attribute and one attribute-only Entry element per entry, and reads them
 * back while skipping comments and whitespace. The static helpers wrap XmlSerializer for files,
 * streams, readers and writers, and XmlSerializer calls these ReadXml and WriteXml methods.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Alrivel.Menhir.Base
{
	public class LocklistDefinition : IXmlSerializable
	{
		public class EntryNode : IXmlSerializable
		{
			public string Product { get; set; }

			public Int64 Number { get; set; }

			public string Reason { get; set; }
			
			public const string NodeName = "Entry";
			
			#region IXmlSerializable Members

				public XmlSchema GetSchema()
				{
					return(null);
				}

				public void ReadXml(System.Xml.XmlReader reader)
				{
					// The subtree reader starts before its first node, so one Read moves onto the
					// Entry element. A missing Number attribute makes Int64.Parse throw.
					reader.Read();

					this.Number = Int64.Parse(reader.GetAttribute("Number"));
					this.Product = reader.GetAttribute("Product");
					this.Reason = reader.GetAttribute("Reason");
				}

				public void WriteXml(System.Xml.XmlWriter writer)			
				{
					writer.WriteStartElement(NodeName);
					writer.WriteAttributeString("Number",this.Number.ToString());
					writer.WriteAttributeString("Product",this.Product);
					writer.WriteAttributeString("Reason",this.Reason);
					writer.WriteEndElement();
				}
			#endregion
		}

		public Version Version { get; set; }

		public List<EntryNode> Entries { get; set; }
        
		/// <summary>
		/// This wildcard number is used by Find. No XML method reads or writes it, so it stays 0
		/// unless set in code.
		/// </summary>
		public Int64 AnyNumber = 0;

		public LocklistDefinition()
		{
			this.Version = new Version(1,0);
			this.Entries = new List<EntryNode>();
		}

		public EntryNode Find(AlrivelLicense license)
		{
			return this.Find(license.Number,license.Product);
		}

		/// <summary>
		/// Matching falls back in three steps: exact product and number, then that product's entry
		/// with AnyNumber, then the first entry with AnyNumber for any product. With AnyNumber 0
		/// and entries (P,0) and (Q,7), Find(42,"P") and Find(9,"R") return (P,0), and Find(7,"Q")
		/// returns (Q,7). Null means nothing matched.
		/// </summary>
		public EntryNode Find(Int64 number, string product)
		{
			EntryNode entry = this.Entries.Find( (x) => ( x.Product==product && x.Number==number) );

			if( entry==null )
				entry = this.Entries.Find( (x) => ( x.Product==product && x.Number==this.AnyNumber) );
			
			if( entry==null )
				entry = this.Entries.Find( (x) => ( x.Number==this.AnyNumber ) );
			
			return entry;
		}

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return(null);
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			// The Version attribute is required; new Version throws when it is missing or
			// malformed.
			this.Version = new Version(reader.GetAttribute("Version"));

			reader.ReadStartElement();

			while( !reader.EOF )
			{
				if( reader.NodeType==XmlNodeType.EndElement )
				{
					reader.ReadEndElement(); //looking forward for closing node
				}
				else if( reader.NodeType==XmlNodeType.Comment || reader.NodeType==XmlNodeType.Whitespace )
				{
					reader.Skip();
				}				
				else if( reader.Name == EntryNode.NodeName )
				{
					EntryNode entry = new EntryNode();

					//read license 
					using(XmlReader subreader = reader.ReadSubtree() )
					{
						entry.ReadXml(subreader);
					}
					this.Entries.Add(entry);

					//go to next node
					reader.Skip();
				}
				else
				{
					// Any element other than Entry, and any text content, stops reading with an
					// exception.
					throw new Exception(string.Format("Element {0} is unknown.",reader.Name));
				}
			}
		}

		public void WriteXml(System.Xml.XmlWriter writer)			
		{
			// XmlSerializer writes the root element itself, so only the attribute and the children
			// are written here.
			writer.WriteAttributeString("Version",SerializeVersion(this.Version)); 
			
			foreach (EntryNode entry in Entries)
			{
				entry.WriteXml(writer);
			}
		}
		#endregion
		
        #region prepared serialization methods of Alrivel.Base
        public static void Serialize(string file, LocklistDefinition definition)
		{
			XmlSerializer ser = new XmlSerializer(typeof(LocklistDefinition));

			// File.Create replaces an existing file.
			using( System.IO.FileStream ms = System.IO.File.Create(file))
			{
				ser.Serialize(ms,definition);
			}
		}

		public static void Serialize(System.IO.Stream stream, LocklistDefinition definition)
		{
			XmlSerializer ser = new XmlSerializer(typeof(LocklistDefinition));
			
			ser.Serialize(stream,definition);
		}

		public static void Serialize(XmlWriter writer, LocklistDefinition definition)
		{
			XmlSerializer ser = new XmlSerializer(typeof(LocklistDefinition));
			
			ser.Serialize(writer,definition);
		}
		
		public static void Serialize(System.IO.TextWriter writer, LocklistDefinition definition)
		{
			XmlSerializer ser = new XmlSerializer(typeof(LocklistDefinition));
			
			ser.Serialize(writer,definition);
		}
		
		public static LocklistDefinition Deserialize(string file)
		{
			LocklistDefinition definition = null;

			XmlSerializer ser = new XmlSerializer(typeof(LocklistDefinition));

			using( System.IO.FileStream ms = System.IO.File.OpenRead(file))
			  {
			  definition =  (LocklistDefinition) ser.Deserialize(ms);
			  }
			
			return definition;
		}

		public static LocklistDefinition Deserialize(System.IO.Stream stream)
		{
			XmlSerializer ser = new XmlSerializer(typeof(LocklistDefinition));

			return (LocklistDefinition) ser.Deserialize(stream);
		}

		public static LocklistDefinition Deserialize(XmlReader reader)
		{
			XmlSerializer ser = new XmlSerializer(typeof(LocklistDefinition));

			return (LocklistDefinition) ser.Deserialize(reader);
		}
		
		public static LocklistDefinition Deserialize(System.IO.TextReader reader)
		{
			XmlSerializer ser = new XmlSerializer(typeof(LocklistDefinition));

			return (LocklistDefinition) ser.Deserialize(reader);
		}
		
		public static string SerializeVersion(Version value)
		{
			return string.Format("{0}.{1}.{2}.{3}",value.Major>0 ? value.Major : 0,value.Minor>0 ? value.Minor : 0, value.Build>0 ? value.Build : 0, value.Revision>0 ? value.Revision :0);
		}
		
		public static string SerializeDateTime(DateTime value)
		{
				// The "s" format is the sortable pattern yyyy-MM-ddTHH:mm:ss, without a time zone.
				return value.ToString("s");
		}
		#endregion
	}
}
