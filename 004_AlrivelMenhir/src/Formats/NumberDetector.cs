using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Alrivel.Menhir.Text;

namespace Alrivel.Menhir.Formats
{
    public class NumberDetector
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
        /// Lazily yields every number found in the text. It yields nothing for null or empty text.
        /// </summary>
        public IEnumerable<decimal> Detect(string text, ushort minLength = DefaultMinLength, ushort maxLength = DefaultMaxLength)
        {
            if (!string.IsNullOrEmpty(text) && text.Length >= DefaultMinLength)
            {
                var reader = new LetterDigitNumberReader(text, new NumberValidator() { MinLength = minLength, MaxLength = maxLength });
                foreach (var slice in reader.Read())
                {
                    // IsValid stores the decimal it parsed in Slice. The fallback parse with the
                    // current culture runs only when Slice holds something else.
                    object parsed = slice.Slice;
                    if (parsed is decimal)
                    {
                        yield return (decimal)parsed;
                    }
                    else
                    {
                        yield return decimal.Parse(slice.GetSlice(), NumberStyles.Number);
                    }
                }
            }
        }

        public static IEnumerable<decimal> ReadFile(string filepath, Encoding encoding)
        {
            var detector = new NumberDetector();
            using (var stream = File.OpenRead(filepath))
            using (var reader = new StreamReader(stream, encoding))
            {
                string line = null;
                while ((line = reader.ReadLine()) != null)
                {
                    foreach (var value in detector.Detect(line.Trim(), DefaultMinLength, DefaultMaxLength))
                    {
                        yield return value;
                    }
                }
            }
        }

        private class NumberValidator : ILetterDigitNumberValidator
        {
            private const char Minus = '-';

            private const char DotDecimalSeparator = '.';

            private const char ComaDecimalSeparator = ',';

            /// <summary>
            /// Apostrophe-like thousand separators, as in "1'234.50". IsValid swaps them for the
            /// current culture's group separator before parsing.
            /// </summary>
            private const char ThousandSeparator1 = '\'';

            private const char ThousandSeparator2 = '’';

            private const char ThousandSeparator3 = '´';

            private const char ThousandSeparator4 = '`';

            private static readonly char[] ValidSymbols = new char[] { Minus, DotDecimalSeparator, ComaDecimalSeparator };

            private static readonly char[] ThousandSeparators = new char[] { ThousandSeparator1, ThousandSeparator2, ThousandSeparator3, ThousandSeparator4 };

            /// <summary>
            /// Formats are tried in this order and the first one that parses wins. For example,
            /// "1,234" reads as 1234 under en-US but as 1.234 under de-DE, so the current culture
            /// decides ambiguous input. Distinct only drops entries that are the same instance.
            /// </summary>
            private static readonly NumberFormatInfo[] _supportedNumberFormats = new NumberFormatInfo[]
            {
                CultureInfo.CurrentCulture.NumberFormat,
                CultureInfo.GetCultureInfo("de-CH").NumberFormat,
                CultureInfo.GetCultureInfo("de-DE").NumberFormat,
                CultureInfo.GetCultureInfo("fr-FR").NumberFormat,
                CultureInfo.GetCultureInfo("it").NumberFormat,
                CultureInfo.GetCultureInfo("en-GB").NumberFormat,
                CultureInfo.GetCultureInfo("en-US").NumberFormat,
                CultureInfo.GetCultureInfo("es").NumberFormat,
            }.Distinct().ToArray();

            /// <summary>
            /// Gets or sets the min length.
            /// </summary>
            /// <value>The min length.</value>
            public ushort MinLength { get; set; }

            /// <summary>
            /// Gets or sets the max length.
            /// </summary>
            /// <value>The max length.</value>
            public ushort MaxLength { get; set; }

            /// <summary>
            /// Gets the length of the start sequence.
            /// </summary>
            /// <value>The length of the start sequence.</value>
            public ushort StartSequenceLength { get { return 1; } }

            /// <summary>
            /// Gets a value indicating whether [isolated start sequence mandatory].
            /// </summary>
            /// <value>
            /// 	<c>true</c> if [isolated start sequence mandatory]; otherwise, <c>false</c>.
            /// </value>
            public bool IsolatedStartSequenceMandatory { get { return false; } }

            /// <summary>
            /// Determines whether [is start sequence valid] [the specified value].
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns>
            /// 	<c>true</c> if [is start sequence valid] [the specified value]; otherwise, <c>false</c>.
            /// </returns>
            public bool IsStartSequenceValid(string value)
            {
                // The start sequence is one character long. A number may begin with a minus sign
                // or a digit.
                return char.IsDigit(value[0]) || value[0] == Minus;
            }

            /// <summary>
            /// Determines whether [is position valid] [the specified value].
            /// </summary>
            /// <param name="value">The value.</param>
            /// <param name="startSequence">The start sequence.</param>
            /// <returns>
            /// 	<c>true</c> if [is position valid] [the specified value]; otherwise, <c>false</c>.
            /// </returns>
            public bool IsPositionValid(char value, string startSequence)
            {
                // Digits, the sign, both decimal separators and the apostrophe variants may
                // continue a number. Any other character ends it.
                return char.IsDigit(value) || ValidSymbols.Contains(value) || ThousandSeparators.Contains(value);
            }

            /// <summary>
            /// Determines whether [is gap valid] [the specified value].
            /// </summary>
            /// <param name="value">The value.</param>
            /// <param name="startSequence">The start sequence.</param>
            /// <returns>
            /// 	<c>true</c> if [is gap valid] [the specified value]; otherwise, <c>false</c>.
            /// </returns>
            public bool IsGapValid(char value, string startSequence)
            {
                // No gaps are allowed, so a space ends the number. "1 234" gives two numbers.
                return false;
            }

            /// <summary>
            /// Determines whether the specified position slice is valid.
            /// </summary>
            /// <param name="pos">The position slice.</param>
            /// <returns>
            /// 	<c>true</c> if the specified position slice is valid; otherwise, <c>false</c>.
            /// </returns>
            public bool IsValid(PositionSlice pos)
            {
                string text = pos.GetSlice();
                if (Base.StringHelper.ContainsAny(text, ThousandSeparators))
                {
                    // For example, "1'234.50" becomes "1,234.50" when the current culture groups
                    // with a comma.
                    text = Base.StringHelper.ReplaceAll(text, ThousandSeparators, CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator);
                }

                foreach (var format in _supportedNumberFormats)
                {
                    decimal value;
                    // NumberStyles.Number allows a sign, group separators and a decimal point, but
                    // no currency symbol. A slice that no format accepts is rejected.
                    if (decimal.TryParse(text, NumberStyles.Number, format, out value))
                    {
                        pos.Slice = value;
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
