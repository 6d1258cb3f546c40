using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace Alrivel.Menhir.Xml
{
    /// <summary>
    /// Validates an XML document against an XML schema, both given as streams.
    /// </summary>
    public class XsdValidator
    {
        private readonly Stream _xml;
        private readonly Stream _xsd;
        private readonly StringBuilder _errors = new StringBuilder();

        public XsdValidator(Stream xml, Stream xsd)
        {
            _xml = xml;
            _xsd = xsd;
        }

        /// <summary>
        /// The messages of the last Validate, one per line with its line and position in the
        /// document; empty when the document is valid.
        /// </summary>
        public string ErrorText
        {
            get { return _errors.ToString(); }
        }

        /// <summary>
        /// Reads the whole document and collects every schema error and warning. A document that
        /// is not well-formed ends the reading with its error. A schema that does not load throws.
        /// </summary>
        public bool Validate()
        {
            _errors.Length = 0;
            bool valid = true;

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            using (XmlReader schemaReader = XmlReader.Create(_xsd))
            {
                settings.Schemas.Add(null, schemaReader);
            }
            settings.ValidationEventHandler += (sender, args) =>
            {
                if (args.Severity == XmlSeverityType.Error)
                    valid = false;
                _errors.AppendFormat("{0} ({1}:{2}): {3}", args.Severity, args.Exception.LineNumber, args.Exception.LinePosition, args.Message);
                _errors.AppendLine();
            };

            try
            {
                using (XmlReader reader = XmlReader.Create(_xml, settings))
                {
                    while (reader.Read())
                    {
                    }
                }
            }
            catch (XmlException ex)
            {
                valid = false;
                _errors.AppendLine(ex.Message);
            }
            return valid;
        }
    }
}
