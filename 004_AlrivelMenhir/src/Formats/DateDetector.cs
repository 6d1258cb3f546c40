using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alrivel.Menhir.Text;

namespace Alrivel.Menhir.Formats
{
    public class DateDetector
    {
        /// <summary>
        /// min length
        /// </summary>
        private const ushort MinLength = 6;
        /// <summary>
        /// max length
        /// </summary>
        private const ushort MaxLength = 10;

        public IEnumerable<DateTime> Detect(string text)
        {
            // Text shorter than the shortest possible date yields nothing.
            if (!string.IsNullOrEmpty(text) && text.Length >= MinLength)
            {
                var reader = new LetterDigitNumberReader(text, new DateValidator());
                foreach (var slice in reader.Read())
                {
                    // Uses the current culture, like the TryParse in IsValid, so slices that got
                    // this far parse the same way. Whether "01/02/2024" reads day first or month
                    // first depends on that culture.
                    yield return DateTime.Parse(slice.GetSlice());
                }
            }
        }

        public static IEnumerable<DateTime> ReadFile(string filepath, Encoding encoding)
        {
            var detector = new DateDetector();
            using (var stream = File.OpenRead(filepath))
            using (var reader = new StreamReader(stream, encoding))
            {
                string line = null;
                while ((line = reader.ReadLine()) != null)
                {
                    foreach (var value in detector.Detect(line.Trim()))
                    {
                        yield return value;
                    }
                }
            }
        }

        private class DateValidator : ILetterDigitNumberValidator
        {
            private const char DotSeparator = '.';

            private const char DashSeparator = '-';

            private const char SlashSeparator = '/';

            /// <summary>
            /// Gets the min length.
            /// </summary>
            /// <value>The min length.</value>
            public ushort MinLength { get { return DateDetector.MinLength; } }

            /// <summary>
            /// Gets the max length.
            /// </summary>
            /// <value>The max length.</value>
            public ushort MaxLength { get { return DateDetector.MaxLength; } }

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
                // A date must start with a digit, so dates that spell out the month name are not
                // found.
                return char.IsDigit(value[0]);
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
                // Only digits and the dot, dash and slash separators may make up a date. Times and
                // spaces end the slice.
                return char.IsDigit(value) || value == DotSeparator || value == DashSeparator || value == SlashSeparator;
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
                // No gaps are allowed, so "1. 2. 2024" is not read as one date.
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
                DateTime value;
                // The culture-dependent parse decides which slices count as dates.
                return DateTime.TryParse(pos.GetSlice(), out value);
            }
        }
    }
}
