/*
 * Recognizes payment-initiation and cash-management XML files by their file name and loads them
 * into the matching serializable Document type. DetectFormat looks only at the extension and the
 * start of the name. Its result goes to Create, which picks the type and runs XmlSerializer over
 * the opened file. Unknown is the fallback of DetectFormat, and Create refuses it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Alrivel.Menhir.Formats;

namespace Alrivel.Menhir.Formats
{
    public static class FormatFileFactory
    {
        public enum Format
        {
            /// <summary>
            /// Zero keeps default(Format) equal to Unknown.
            /// </summary>
            Unknown = 0,
            Pain001 = 1,
            Camt53 = 2,
            Camt54 = 3,
        }

        public static Format DetectFormat(string filename)
        {
            var result = Format.Unknown;
            if (filename != null)
            {
                // The extension is lower-cased, so ".XML" also counts; any other extension gives
                // Unknown.
                var ext = Path.GetExtension(filename).ToLower();
                if (ext == ".xml")
                {
                    // Dots, underscores and dashes are removed, so "pain.001_x.xml" begins with
                    // "pain001" and "camt.053.001.08.xml" with "camt053".
                    // Only the file name counts, so a directory in front does not hide the kind.
                    filename = Path.GetFileName(filename).Replace(".", string.Empty).Replace("_", string.Empty).Replace("-", string.Empty);
                    if (filename.StartsWith(Format.Pain001.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        return Format.Pain001;
                    }
                    // The enum name renders as "Camt53", which does not match "camt053". The
                    // second literal catches names that use the three-digit form.
                    if (filename.StartsWith(Format.Camt53.ToString(), StringComparison.InvariantCultureIgnoreCase) || filename.StartsWith("camt053", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return Format.Camt53;
                    }
                    if (filename.StartsWith(Format.Camt54.ToString(), StringComparison.InvariantCultureIgnoreCase) || filename.StartsWith("camt054", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return Format.Camt54;
                    }
                }
            }

            return result;
        }

        public static object Create(string filename, Format format)
        {
            if (filename == null)
                throw new ArgumentNullException("filename", "Parameter filename must not be null");

            Type type = null;
            if (format == Format.Pain001)
            {
                type = typeof(PaymentInitiation.CustomerCreditTransferInitiation.Pain001.Document);
            }
            else if (format == Format.Camt53)
            {
                type = typeof(CashManagement.BankToCustomerStatement.Camt53.Document);
            }
            else if (format == Format.Camt54)
            {
                type = typeof(CashManagement.BankToCustomerAccountReport.Camt54.Document);
            }

            // Unknown, or any value outside the three mapped ones, is refused before the file is
            // opened.
            if (type == null)
            {
                throw new NotSupportedException(string.Format("Format {0} is not supported.", format));
            }

            using (var stream = File.OpenRead(filename))
            {
                var serializer = new XmlSerializer(type);
                // The deserialized Document is returned as object, so callers cast it to the type
                // that matches the format. The stream is closed once deserialization ends.
                return serializer.Deserialize(stream);
            }
        }
    }
}
