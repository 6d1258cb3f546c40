/*
 * Text helpers for XML. Two Format overloads re-indent a document or a string using one shared
 * writer setup, and an equality test compares two XML strings by their formatted form. Other
 * helpers strip or escape characters for use in tag names and content.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Alrivel.Menhir.Xml
{
    public static class XmlHelper
    {
        /// <summary>
        /// Shared by both Format overloads: four-space indent, attributes kept on the element's
        /// line, and line breaks rewritten to the platform newline.
        /// </summary>
        private static readonly XmlWriterSettings FormatWriterSettings =
            new XmlWriterSettings
                {
                    Indent = true
                    , NewLineOnAttributes = false
                    , NewLineHandling = NewLineHandling.Replace
                    , NewLineChars = Environment.NewLine
                    , IndentChars = "    "
                };
        public static string Format(XmlDocument document)
        {
            var sb = new StringBuilder();
            using (var writer = XmlWriter.Create(sb, FormatWriterSettings))
            {
                document.WriteContentTo(writer);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Parses first, so malformed input throws XmlException from LoadXml. The output is written
        /// to a stream and read back as text.
        /// </summary>
        public static string Format(string xmlContent)
        {
            var ms = new MemoryStream();
            using (var writer = XmlWriter.Create(ms, FormatWriterSettings))
            {
                var doc = new XmlDocument();
                doc.LoadXml(xmlContent);
                doc.WriteContentTo(writer);
            }
            // The using block has already disposed (and so flushed) the writer; resetting the
            // position lets the reader start at the first byte.
            ms.Seek(0, SeekOrigin.Begin);
            return new StreamReader(ms).ReadToEnd();
        }
        /// <summary>
        /// Both sides are re-indented before comparing, so differences only in layout between
        /// elements disappear. Attribute order, comments and text still count.
        /// </summary>
        public static bool HasEqualContent(string xmlContent1, string xmlContent2)
        {
            var formatted1 = Format(xmlContent1).Trim();
            var formatted2 = Format(xmlContent2).Trim();
            return formatted1 == formatted2;
        }
        public static string StripIllegalTagChars(this string value)
        {
            if (value == null) return null;
            // Keeps only ASCII letters and digits, so "my-tag 1" becomes "mytag1"; the result can
            // be empty.
            var re = new Regex("[^A-Za-z0-9]", RegexOptions.IgnoreCase);
            if (re.IsMatch(value))
            {
                value = re.Replace(value, string.Empty);
            }
            return value;
        }
        public static string StripIllegalContentChars(string value)
        {
            if (value == null) return null;
            // Drops each char that XML forbids. Surrogate halves test false one at a time, so
            // characters outside the Basic Multilingual Plane are removed as well.
            return new string(value.Where(ch => XmlConvert.IsXmlChar(ch)).ToArray());
        }
        public static string Escape(string value)
        {
            if (value == null) return null;
            // "&" must be replaced first. Otherwise the "&" of entities added later would be
            // escaped again, turning "<" into "&amp;lt;".
            return value
                .Replace("&", "&amp;")
                .Replace("<", "&lt;")
                .Replace(">", "&gt;")
                .Replace("\"", "&quot;")
                .Replace("\'", "&apos;")
                .Replace("%", "&#37;");
        }
        /// <summary>
        /// Reverses Escape with &amp;amp; decoded last, so "&amp;amp;lt;" becomes "&amp;lt;" rather
        /// than "&lt;".
        /// </summary>
        public static string UnEscape(string value)
        {
            if (value == null) return null;
            return value
                .Replace("&lt;", "<")
                .Replace("&gt;", ">")
                .Replace("&quot;", "\"")
                .Replace("&apos;", "\'")
                .Replace("&#37;", "%")
                .Replace("&amp;", "&");
        }
    }
}
