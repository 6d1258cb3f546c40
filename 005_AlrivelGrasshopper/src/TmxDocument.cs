/*
 * Pull reader for TMX translation memory XML. The constructor moves one XmlReader past the tmx
 * root, the header and the opening of the body. Callers then call ReadNextUnit repeatedly, and
 * each call fills CurrentUnit from the next tu element. Nested elements are handed to struct
 * constructors through ReadSubtree.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Alrivel.Grasshopper
{
	public class TmxDocument
	{
		public TmxDocument()
		{
		}
	}

	public class TmxReader
	{
		System.Xml.XmlReader _reader;
		
		public string Version;
		public TmxHeader Header;
		public TmxTranslationUnit CurrentUnit;
		
		public TmxReader(Stream input)
		{
			// Comments, whitespace and processing instructions are skipped. DTDs are parsed, but
			// with no resolver set, external references are not loaded.
			var readerSettings = new System.Xml.XmlReaderSettings()
			{ 
				IgnoreComments = true,
				IgnoreWhitespace = true,
				IgnoreProcessingInstructions = true,
				XmlResolver = null,
				ValidationType = System.Xml.ValidationType.None,
				ProhibitDtd = false,
			};
			_reader = System.Xml.XmlReader.Create(input, readerSettings);

			ReadRoot();
			ReadHeader();
			ReadBody();
		}

		void ReadRoot()
		{
			while (_reader.Read())
			{
				// Matches the tmx element by name. Version stays null when the attribute is absent.
				if (_reader.NodeType == System.Xml.XmlNodeType.Element && _reader.Name == "tmx")
				{
					Version = _reader.GetAttribute("version");
					break;
				}
			}
		}

		void ReadHeader()
		{
			while (_reader.Read())
			{
				if (_reader.Name == "header")
				{
					// Disposing the subtree reader leaves _reader on the header's end tag, so the
					// next Read continues after the header.
					using (var headerReader = _reader.ReadSubtree())
					{
						Header = new TmxHeader(headerReader);
					}
					break;
				}
			}
		}
		
		public void ReadBody()
		{
			while (_reader.Read())
			{
				if (_reader.Name == "body")
				{
					break;
				}
			}
		}

		/// <summary>
		/// Returns false once the stream ends with no further tu element, and CurrentUnit then
		/// keeps the last unit read.
		/// </summary>
		public bool ReadNextUnit()
		{
			while (_reader.Read())
			{
				if (_reader.Name == "tu")
				{
					using (var unitReader = _reader.ReadSubtree())
					{
						CurrentUnit = new TmxTranslationUnit(unitReader);
					}
					return true;
				}
			}
			return false;
		}
	}
	
	public class TmxWriter { }
	
	public struct TmxTranslationUnit
	{
		public string Id;
		public TmxDataTypeValue? DataType;
		public int? UsageCount;
		public DateTime? LastUsageDate;
		public List<TmxProperty> Properties;
		public List<TmxNote> Notes;
		public List<TmxTranslationUnitValue> Values;

		public TmxTranslationUnit(System.Xml.XmlReader reader)
		{
			// A subtree reader starts before its first node, so this Read moves onto the tu
			// element itself before its attributes are read.
			reader.Read();
			Id = reader.GetAttribute("id");
			DataType = null;
			UsageCount = null;
			LastUsageDate = null;
			Properties = new List<TmxProperty>();
			Notes = new List<TmxNote>();
			Values = new List<TmxTranslationUnitValue>();
			
			// Child elements may come in any mix of tuv, note and prop. The first node with any
			// other name, such as the closing tu tag, ends the loop.
			while (reader.Read())
			{
				if (reader.Name == "tuv")
				{
					using (var valueReader = reader.ReadSubtree())
					{
						Values.Add(new TmxTranslationUnitValue(valueReader));
					}
				}
				else if (reader.Name == "note")
				{
					using (var valueReader = reader.ReadSubtree())
					{
						Notes.Add(new TmxNote(valueReader));
					}
				}
				else if (reader.Name == "prop")
				{
					using (var propReader = reader.ReadSubtree())
					{
						Properties.Add(new TmxProperty(propReader));
					}
				}
				else
				{
					break;
				}
			}
		}
	}

	public struct TmxTranslationUnitValue
	{
		public string CreationId;

		public TmxTranslationUnitValue(System.Xml.XmlReader reader)
		{
			reader.Read();
			CreationId = reader.GetAttribute("creationid");
		}
	}
	
	public struct TmxProperty
	{
		public string Value;

		public TmxProperty(System.Xml.XmlReader reader)
		{
			reader.Read();
			// Reads the element's text and moves past it; an element with child elements makes
			// this throw.
			Value = reader.ReadElementContentAsString();
		}
	}
	
	public struct TmxNote
	{
		public string Value;

		public TmxNote(System.Xml.XmlReader reader)
		{
			reader.Read();
			Value = reader.ReadElementContentAsString();
		}
	}

	public struct TmxHeader
	{
		public string CreationTool;

		public TmxHeader(System.Xml.XmlReader reader)
		{
			reader.Read();
			CreationTool = reader.GetAttribute("creationtool");
		}
	}
}
