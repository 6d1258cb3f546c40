/*
 * Reads RSS and Atom feeds into in-memory objects and flattens them into a DataTable. The abstract
 * FeedReader holds the feed address, an optional proxy and the XmlDocument, which LoadXmlFromFeed
 * fetches once and caches. Create loads a document itself, inspects its root element and hands the
 * document to RssFeedReader or AtomFeedReader. A subclass's ReadFeed parses the cached document
 * into channel or entry lists, and ToDataTable turns those lists into rows, so ReadFeed has to run
 * first. EnsureContent extracts child text and CleanEntry decodes entities, using an entity table
 * that is static and shared by all readers.
 */
namespace Alrivel.Menhir.Net
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	using System.Linq;
	using System.Net;
	using System.Xml;

	/// <summary>
	/// The base class only locates, loads and caches the XML. Subclasses parse it in ReadFeed and
	/// expose it through ToDataTable.
	/// </summary>
	public abstract class FeedReader
	{
		/// <summary>
		/// This table is static, so every reader of either kind shares one table. Assigning
		/// CodeTable on one reader changes it for all of them.
		/// </summary>
		private static Dictionary<string, char> _codeTable;
		private IWebProxy _proxy;
		private Uri _feed;
		/// <summary>
		/// The cached document. Once it is set, neither Feed nor Proxy is used again.
		/// </summary>
		private XmlDocument _feedDoc;

		/// <summary>
		/// Die Methode ReadFeed liest den Inhalt des Feeds ein.
		/// </summary>
		public abstract void ReadFeed();

		/// <summary>
		/// Die Methode ToDataTable gibt die eingelesenen Einträge des Feeds als DataTable zurück.
		/// </summary>
		/// <returns>Die Methode gibt alle Einträge als DataTable zurück.</returns>
		public abstract DataTable ToDataTable();

		/// <summary>
		/// Erzeugt einen FeedReader für die Uri.
		/// </summary>
		/// <param name="feed">Uri des Feeds.</param>
		public FeedReader(Uri feed)
		{
			// _feedDoc stays null here, so the first LoadXmlFromFeed call fetches from this
			// address.
			Feed = feed;
		}

		/// <summary>
		/// Erzeugt einen FeedReader für ein bereits geladenes Dokument.
		/// </summary>
		/// <param name="feedDoc">Xml-Dokument des Feeds.</param>
		public FeedReader(XmlDocument feedDoc)
		{
			// Feed stays null, which is fine, because LoadXmlFromFeed returns this document
			// without reading Feed.
			_feedDoc = feedDoc;
		}

		/// <summary>
		/// Erzeugt einen FeedReader für die Uri.
		/// </summary>
		/// <param name="uri">Uri des Feeds.</param>
		public FeedReader(string uri)
			: this(new Uri(uri))
		{

		}

		/// <summary>
		/// Liefert oder setzt den CodeTable zum Ersetzen von Entities.
		/// </summary>
		public Dictionary<string, char> CodeTable
		{
			get
			{
				// The default table is built on first use and holds four named entities. Lookups
				// are case-sensitive, so "AMP" does not match "amp".
				if (_codeTable == null)
				{
					_codeTable = new Dictionary<string, char>();
					_codeTable["amp"] = '&';
					_codeTable["quot"] = '\"';
					_codeTable["lt"] = '<';
					_codeTable["gt"] = '>';
				}
				return _codeTable;
			}
			set { _codeTable = value; }
		}

		/// <summary>
		/// Liefert oder setzt den WebProxy.
		/// </summary>
		public IWebProxy Proxy
		{
			get { return _proxy; }
			set { _proxy = value; }
		}

		/// <summary>
		/// Liefert oder setzt die Url des Feeds.
		/// </summary>
		public Uri Feed
		{
			get { return _feed; }
			set { _feed = value; }
		}

		private static XmlReader CreateFeedReader(string uri, IWebProxy proxy = null)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			XmlUrlResolver resolver = new XmlUrlResolver();
			resolver.Proxy = proxy;
			settings.XmlResolver = resolver;
			// The URI string is fetched through the resolver above, so the proxy applies to the
			// download itself.
			return XmlReader.Create(uri, settings);
		}

		protected XmlDocument LoadXmlFromFeed()
		{
			// Repeated ReadFeed calls reuse this document, so changing Feed or Proxy after the
			// first load has no effect.
			if (_feedDoc == null)
			{
				XmlReader reader = CreateFeedReader(_feed.AbsoluteUri, _proxy);
				_feedDoc = new XmlDocument();
				_feedDoc.Load(reader);
			}

			return _feedDoc;
		}

		public static FeedReader Create(string uri)
		{
			// This first load uses no proxy. The document is then passed to the chosen reader, so
			// its ReadFeed does not fetch it again.
			XmlReader reader = CreateFeedReader(uri);
			XmlDocument feedDoc = new XmlDocument();
			feedDoc.Load(reader);

			// The root name is lowercased before comparing: "feed" selects Atom, "rss" selects
			// RSS, and any other root returns null.
			string documentName = feedDoc.DocumentElement.Name.ToLower();
			if (documentName == "feed")
			{
				return new AtomFeedReader(feedDoc);
			}
			else if (documentName == "rss")
			{
				return new RssFeedReader(feedDoc);
			}

			return null;
		}

		protected string EnsureContent(XmlNode node, string element)
		{
			// The indexer returns the first child element with that name. InnerText joins the text
			// of all its descendants, and a missing child gives null.
			if (node[element] != null)
			{
				return node[element].InnerText;
			}
			return null;
		}

		protected string CleanEntry(string data)
		{
			if (data == null)
			{
				return null;
			}

			// XmlDocument's InnerText already unwraps real CDATA sections, so this branch only
			// catches the marker as literal text. It removes the 9-character opening and a
			// 3-character ending, e.g. "<![CDATA[Hi]]>" becomes "Hi".
			if (data.StartsWith(@"<![CDATA["))
			{
				data = data.Substring(9, data.Length - 9 - 3);
			}

			// Scanning resumes one character past the current '&' in the updated string, so a
			// replacement's own '&' is not decoded again: "&amp;lt;" becomes "&lt;", not "<".
			for (int i = data.IndexOf('&'); i != -1; i = data.IndexOf("&", i + 1))
			{
				// An '&' with no later ';' is left as text. If the text up to the next ';'
				// contains spaces or punctuation, it fits none of the cases below and is also
				// left.
				int j = data.IndexOf(';', i);

				if (j != -1)
				{
					string code = data.Substring(i + 1, j - i - 1);
					string replacement = null;

					// A lone "#" has length 1 and skips this branch. It then fails the
					// letter-or-digit test and stays as text.
					if (code.Length > 1 && code[0] == '#')
					{
						// Decimal and hex numeric references are handled here, so "&#233;" and
						// "&#xE9;" become 'é'; a malformed number is left as text.
						int number;
						if (code[1] == 'x' || code[1] == 'X')
						{
							if (int.TryParse(code.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out number))
							{
								replacement = ((char)number).ToString();
							}
						}
						else if (int.TryParse(code.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out number))
						{
							replacement = ((char)number).ToString();
						}
					}
					else if (CodeTable.ContainsKey(code))
					{
						replacement = CodeTable[code].ToString();
					}
					else if (code.Length != 0 && code.All(char.IsLetterOrDigit))
					{
						// An unknown entity name is replaced by its bare name, so "&nbsp;" becomes
						// "nbsp".
						replacement = code;
					}

					if (replacement != null)
					{
						// Replace swaps every occurrence of this entity in the whole string at
						// once, not just the one at position i.
						data = data.Replace("&" + code + ";", replacement);
					}
				}
			}

			return data;
		}
	}

	public class RssFeedReader : FeedReader
	{
		/// <summary>
		/// These plain field holders are filled by ReadFeed; fields whose element is absent stay
		/// null.
		/// </summary>
		public class RssChannel
		{
			public string Title;
			public string Link;
			public string Description;
			public string Language;
			public string Copyright;
			public string PubDate;
			public RssImage Image;
			public List<RssItem> Items;
		}

		public class RssItem
		{
			public string Title;
			public string Description;
			public string Link;
			public string Author;
			public string Guid;
			public string PubDate;
		}

		public class RssImage
		{
			public string Title;
			public string Url;
			public string Link;
		}

		protected List<RssChannel> _channels = new List<RssChannel>();
		/// <summary>
		/// Stays -1 unless the root element carries a version attribute.
		/// </summary>
		private float _version = -1;

		public RssFeedReader(Uri feed)
			: base(feed)
		{
		}

		public RssFeedReader(string uri)
			: base(uri)
		{
		}

		public RssFeedReader(XmlDocument feedDoc)
			: base(feedDoc)
		{
		}

		public float Version
		{
			get { return _version; }
		}

		public List<RssChannel> Channels
		{
			get { return _channels; }
		}

		public override void ReadFeed()
		{
			XmlDocument rssDoc = LoadXmlFromFeed();
			// Clearing keeps repeated ReadFeed calls from duplicating channels, since the cached
			// document is parsed again.
			_channels.Clear();

			if (rssDoc.DocumentElement.HasAttribute("version"))
			{
				// Parsing with the invariant culture reads "2.0" as 2 whatever the local decimal
				// separator is. A non-numeric value makes float.Parse throw FormatException.
				_version = float.Parse(rssDoc.DocumentElement.Attributes["version"].Value, CultureInfo.InvariantCulture);
			}

			// GetElementsByTagName finds channel elements at any depth, while SelectNodes("item")
			// below looks only at each channel's direct children.
			foreach (XmlNode rssChannel in rssDoc.DocumentElement.GetElementsByTagName("channel"))
			{
				RssChannel channel = new RssChannel();

				channel.Items = new List<RssItem>();

				// RSS values are stored as plain InnerText, without CleanEntry.
				channel.Title = EnsureContent(rssChannel, "title");
				channel.Link = EnsureContent(rssChannel, "link");
				channel.Description = EnsureContent(rssChannel, "description");
				channel.Language = EnsureContent(rssChannel, "language");
				channel.Copyright = EnsureContent(rssChannel, "copyright");
				channel.PubDate = EnsureContent(rssChannel, "pubDate");

				//Parse the image
				channel.Image = new RssImage();
				// An RssImage is created even when the image element is absent, so ToDataTable can
				// read its fields without a null check; the fields then stay null.
				XmlNode imageNode = rssChannel["image"];
				if (imageNode != null)
				{
					channel.Image.Title = EnsureContent(imageNode, "title");
					channel.Image.Link = EnsureContent(imageNode, "link");
					channel.Image.Url = EnsureContent(imageNode, "url");
				}

				//Loop through the nodes of type =item=
				foreach (XmlNode rssItem in rssChannel.SelectNodes("item"))
				{
					RssItem item = new RssItem();

					//Parse the item
					item.Title = EnsureContent(rssItem, "title");
					item.Description = EnsureContent(rssItem, "description");
					item.Link = EnsureContent(rssItem, "link");
					item.Author = EnsureContent(rssItem, "author");
					item.Guid = EnsureContent(rssItem, "guid");
					item.PubDate = EnsureContent(rssItem, "pubDate");

					//Add it to the channel
					channel.Items.Add(item);
				}

				// add the channel
				_channels.Add(channel); //add it to the channel list
			}
		}

		/// <summary>
		/// Each item becomes one row, with its channel and image values repeated on every row. A
		/// channel without items adds no rows, and before ReadFeed the table has columns but no
		/// rows.
		/// </summary>
		public override DataTable ToDataTable()
		{
			DataTable table = new DataTable("ChannelTable");
			table.Columns.Add("ChannelTitle", typeof(string));
			table.Columns.Add("ChannelLink", typeof(string));
			table.Columns.Add("ChannelDescription", typeof(string));
			table.Columns.Add("ChannelLanguage", typeof(string));
			table.Columns.Add("ChannelCopyright", typeof(string));
			table.Columns.Add("ChannelPubDate", typeof(string));
			table.Columns.Add("ImageTitle", typeof(string));
			table.Columns.Add("ImageLink", typeof(string));
			table.Columns.Add("ImageUrl", typeof(string));
			table.Columns.Add("ItemTitle", typeof(string));
			table.Columns.Add("ItemDescription", typeof(string));
			table.Columns.Add("ItemLink", typeof(string));
			table.Columns.Add("ItemAuthor", typeof(string));
			table.Columns.Add("ItemGuid", typeof(string));
			table.Columns.Add("ItemPubDate", typeof(string));

			foreach (RssChannel channel in _channels)
			{
				foreach (RssItem item in channel.Items)
				{
					DataRow row = table.NewRow();

					row["ChannelTitle"] = channel.Title;
					row["ChannelLink"] = channel.Link;
					row["ChannelDescription"] = channel.Description;
					row["ChannelLanguage"] = channel.Language;
					row["ChannelCopyright"] = channel.Copyright;
					row["ChannelPubDate"] = channel.PubDate;
					row["ImageTitle"] = channel.Image.Title;
					row["ImageLink"] = channel.Image.Link;
					row["ImageUrl"] = channel.Image.Url;
					row["ItemTitle"] = item.Title;
					row["ItemDescription"] = item.Description;
					row["ItemLink"] = item.Link;
					row["ItemAuthor"] = item.Author;
					row["ItemGuid"] = item.Guid;
					row["ItemPubDate"] = item.PubDate;

					table.Rows.Add(row);
				}
			}
			return table;
		}
	}

	public class AtomFeedReader : FeedReader
	{
		public class AtomAuthor
		{
			public string Name;
		}

		public class AtomEntry
		{
			public string Id;
			public string Title;
			public string Link;
			public string Updated;
			public string Summary;
			public string Content;
		}

		private string _id;
		private AtomAuthor _author;
		protected List<AtomEntry> _entries = new List<AtomEntry>();

		private float _version = -1;

		public AtomFeedReader(Uri feed)
			: base(feed)
		{
		}

		public AtomFeedReader(string uri)
			: base(uri)
		{
		}

		public AtomFeedReader(XmlDocument feedDoc)
			: base(feedDoc)
		{
		}

		public float Version
		{
			get	{ return _version; }
		}

		public string Id
		{
			get { return _id; }
		}

		public AtomAuthor Author
		{
			get { return _author; }
		}

		public List<AtomEntry> Entries
		{
			get { return _entries; }
		}

		public override void ReadFeed()
		{
			XmlDocument atomDoc = LoadXmlFromFeed();

			XmlNode idNode = atomDoc.DocumentElement["id"];
			if (idNode != null)
			{
				// InnerXml keeps markup and escaping, so an id containing '&' is stored as
				// "&amp;".
				_id = idNode.InnerXml;
			}

			XmlNode authorNode = atomDoc.DocumentElement["author"];
			// The author object always exists after ReadFeed, so ToDataTable can read Name even
			// when the feed has no author element.
			_author = new AtomAuthor();
			if (authorNode != null)
			{		
				_author.Name = EnsureContent(authorNode, "name");
			}
			_entries.Clear();
			
			//Loop through the nodes of type =entry=
			foreach (XmlNode atomEntry in atomDoc.DocumentElement.GetElementsByTagName("entry"))
			{
				AtomEntry entry = new AtomEntry();
				// Id and updated are stored raw, while title, summary and content pass through
				// CleanEntry.
				entry.Id = EnsureContent(atomEntry, "id");
				entry.Updated = EnsureContent(atomEntry, "updated");
				entry.Title = CleanEntry(EnsureContent(atomEntry, "title"));
				entry.Summary = CleanEntry(EnsureContent(atomEntry, "summary"));
				entry.Content = CleanEntry(EnsureContent(atomEntry, "content"));

				if (atomEntry["link"] != null)
				{
					// Only the href of the first link child is taken, whatever its rel attribute.
					entry.Link = atomEntry["link"].Attributes["href"].Value;
				}

				_entries.Add(entry);
			}
		}

		public override DataTable ToDataTable()
		{
			// The feed id and author name are repeated on every entry row. Before ReadFeed,
			// _entries is empty and no rows are added.
			DataTable table = new DataTable("ChannelTable");
			table.Columns.Add("Id", typeof(string));
			table.Columns.Add("AuthorName", typeof(string));
			table.Columns.Add("EntryId", typeof(string));
			table.Columns.Add("EntryTitle", typeof(string));
			table.Columns.Add("EntryUpdated", typeof(string));
			table.Columns.Add("EntrySummary", typeof(string));
			table.Columns.Add("EntryContent", typeof(string));


			foreach (AtomEntry entry in _entries)
			{
				DataRow row = table.NewRow();

				row["Id"] = _id;
				row["AuthorName"] = _author.Name;
				row["EntryId"] = entry.Id;
				row["EntryTitle"] = entry.Title;
				row["EntryUpdated"] = entry.Updated;
				row["EntrySummary"] = entry.Summary;
				row["EntryContent"] = entry.Content;

				table.Rows.Add(row);
			}
			return table;
		}
	}

}
