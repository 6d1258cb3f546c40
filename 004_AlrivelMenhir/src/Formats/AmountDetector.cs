/*
 * Finds amounts in text by keeping only the lines that mention a keyword and passing each such
 * line to NumberDetector, which yields the decimals it recognises. Detect splits a string on
 * carriage returns and line feeds. ReadFile streams a file line by line, trims each line and feeds
 * it through the same filter. Both methods are lazy iterators, so no work is done, and no file is
 * opened, until the caller enumerates the result.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Alrivel.Menhir.Formats
{
    public class AmountDetector
    {
        /// <summary>
        /// default min length
        /// </summary>
        public const ushort DefaultMinLength = 1;
        /// <summary>
        /// default max length
        /// </summary>
        public const ushort DefaultMaxLength = 30;

        /// <summary>
        /// Both length bounds go unchanged to NumberDetector.Detect. A single NumberDetector is
        /// reused for every matching line.
        /// </summary>
        public IEnumerable<decimal> Detect(string text, string[] keywords, ushort minLength = DefaultMinLength, ushort maxLength = DefaultMaxLength)
        {
            var amountDetector = new NumberDetector();
            foreach (var line in Base.StringHelper.GetSplits(text, '\r', '\n'))
            {
                // The keyword match ignores case and culture. A line reading "Total 42" is
                // scanned, while a line holding only "42" is skipped.
                if (Base.StringHelper.ContainsAny(line, keywords, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    foreach (var value in amountDetector.Detect(line, minLength, maxLength))
                    {
                        yield return value;
                    }
                }
            }
        }

        /// <summary>
        /// The file stays open for as long as the caller is enumerating. It is closed when
        /// enumeration finishes or the enumerator is disposed.
        /// </summary>
        public static IEnumerable<decimal> ReadFile(string filepath, Encoding encoding, string[] keywords, ushort minLength = DefaultMinLength, ushort maxLength = DefaultMaxLength)
        {
            var detector = new AmountDetector();
            using (var stream = File.OpenRead(filepath))
            using (var reader = new StreamReader(stream, encoding))
            {
                string line = null;
                while ((line = reader.ReadLine()) != null)
                {
                    // Each line is passed to Detect on its own, so splitting on CR and LF there
                    // finds nothing further to split.
                    foreach (var value in detector.Detect(line.Trim(), keywords, minLength, maxLength))
                    {
                        yield return value;
                    }
                }
            }
        }
    }
}
