using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Text;
using Alrivel.Menhir.Text;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Turns the candidates from EmailAddressReader into MailAddress objects, which apply their own
    /// address validation.
    /// </summary>
    public static class EmailDetector
    {
        /// <summary>
        /// Parses the email address argument and tries to create a MailAddress instance.
        /// </summary>
        /// <param name="value">The value to parse.</param>
        /// <returns>A MailAddress instance or null.</returns>
        public static MailAddress TryParse(string value)
        {
            try
            {
                // MailAddress throws on invalid input, which this method turns into null.
                return new MailAddress(value);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Parses the email address argument and tries to create a MailAddress instance.
        /// </summary>
        /// <param name="pos">The value to parse.</param>
        /// <returns>A MailAddress instance or null.</returns>
        private static MailAddress TryParse(PositionSlice pos)
        {
            try
            {
                return Parse(pos);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Parses the email address argument and creates a MailAddress instance.
        /// </summary>
        /// <param name="value">The value to parse.</param>
        /// <returns>A MailAddress instance.</returns>
        public static MailAddress Parse(String value)
        {
            if (String.IsNullOrEmpty(value))
                return null;

            // A non-empty but invalid address throws a FormatException from MailAddress.
            return new MailAddress(value);
        }
        /// <summary>
        /// Parses the email address argument and creates a MailAddress instance.
        /// </summary>
        /// <param name="pos">The value to parse.</param>
        /// <returns>A MailAddress instance.</returns>
        private static MailAddress Parse(PositionSlice pos)
        {
            if (pos == null)
                return null;

            return new MailAddress(pos.GetSlice());
        }
        /// <summary>
        /// Detects email address entries in the specified string.
        /// </summary>
        /// <param name="value">The string to be searched for email address entries.</param>
        /// <param name="throwExceptionOnFalseDetection">Value if exception should be thrown if an detection was not possible.</param>
        /// <returns>Returns a collction of parsed email address entries.</returns>
        public static IEnumerable<MailAddress> Detect(string value, bool throwExceptionOnFalseDetection = false)
        {
            if (!String.IsNullOrEmpty(value))
            {
                // Default length limits of 3 to 99 characters apply.
                var readerPos = new EmailAddressReader(value);

                var myValueCollection = readerPos.Read();
                foreach (var emailAddress in myValueCollection)
                {
                    // With throwExceptionOnFalseDetection set, the first candidate rejected by
                    // MailAddress ends the enumeration with an exception.
                    var item = throwExceptionOnFalseDetection ? Parse(emailAddress) : TryParse(emailAddress);

                    if (item != null)
                        yield return item;
                }
            }
        }

        /// <summary>
        /// Reads the specified file.
        /// </summary>
        /// <param name="filepath">The input file path.</param>
        /// <param name="encoding">The encoding type.</param>
        /// <returns>Returns a collection of MailAddress entries.</returns>
        public static IEnumerable<MailAddress> ReadFile(String filepath, Encoding encoding)
        {
            // The file stays open until the caller finishes or disposes the enumeration.
            using (FileStream stream = File.OpenRead(filepath))
            {
                using (StreamReader reader = new StreamReader(stream, encoding))
                {
                    string line = null;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Each line is searched separately, so an address broken across lines is
                        // not found.
                        foreach (var entry in Detect(line.Trim()))
                        {
                            yield return entry;
                        }
                    }
                }
            }
        }
    }
}
