using System;
using System.Collections.Generic;
using System.Text;

namespace Alrivel.Menhir.Media
{
    /// <summary>
    /// Decodes quoted-printable text (RFC 2045): "=XX" stands for the byte XX, and a "=" at the
    /// end of a line joins it to the next one.
    /// </summary>
    public static class QuotedPrintableConverter
    {
        /// <summary>
        /// Decodes the text and reads the bytes with the given encoding, UTF-8 when it is null. A
        /// "=" that starts no valid escape is kept as it is.
        /// </summary>
        public static string Decode(string text, Encoding encoding)
        {
            if (text == null)
                return null;

            var bytes = new List<byte>(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '=')
                {
                    if (i + 1 < text.Length && (text[i + 1] == '\r' || text[i + 1] == '\n'))
                    {
                        // soft line break
                        i += text[i + 1] == '\r' && i + 2 < text.Length && text[i + 2] == '\n' ? 2 : 1;
                        continue;
                    }
                    if (i + 2 < text.Length && IsHex(text[i + 1]) && IsHex(text[i + 2]))
                    {
                        bytes.Add(Convert.ToByte(text.Substring(i + 1, 2), 16));
                        i += 2;
                        continue;
                    }
                }
                bytes.AddRange((encoding ?? Encoding.UTF8).GetBytes(c.ToString()));
            }
            return (encoding ?? Encoding.UTF8).GetString(bytes.ToArray());
        }

        private static bool IsHex(char c)
        {
            return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F') || (c >= 'a' && c <= 'f');
        }
    }
}
