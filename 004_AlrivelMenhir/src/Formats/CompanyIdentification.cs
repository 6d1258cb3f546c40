using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Text;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Represents an company identification entity.
    /// </summary>
    [DebuggerDisplay("CID: {Text} | Checksum correct: {ChecksumCorrect}")]
    public class CompanyIdentification
    {
        /// <summary>
        /// Tells LetterDigitNumberReader which characters may start, continue and separate a
        /// company identifier.
        /// </summary>
        private class CompanyIdValidator : ILetterDigitNumberValidator
        {
            public UInt16 MinLength
            {
                get { return CompanyIdentification.MinLength; }
            }

            public UInt16 MaxLength
            {
                get { return CompanyIdentification.MaxLength; }
            }

            public UInt16 StartSequenceLength
            {
                get { return CompanyIdCountry.CountryCodeLength; }
            }

            public bool IsolatedStartSequenceMandatory
            {
                get { return true; }
            }

            public bool IsStartSequenceValid(string value)
            {
                // The first two characters must be upper-case letters that form a known or
                // accepted country code.
                return Char.IsUpper(value[0]) && Char.IsUpper(value[1]) && CompanyIdCountry.IsValidCountry(value);
            }

            public bool IsPositionValid(char value, string startSequence)
            {
                // Each country admits its own extra letter besides digits: 'E' for Switzerland,
                // 'U' for Austria and 'B' for the Netherlands.
                if (startSequence == CompanyIdCountry.Switzerland)
                    return Char.IsDigit(value) || value == 'E';
                if (startSequence == CompanyIdCountry.Austria)
                    return Char.IsDigit(value) || value == 'U';
                if (startSequence == CompanyIdCountry.Netherlands)
                    return Char.IsDigit(value) || value == 'B';
                if (startSequence == CompanyIdCountry.Germany || startSequence == CompanyIdCountry.Italy || startSequence == CompanyIdCountry.Belgium || startSequence == CompanyIdCountry.Denmark || startSequence == CompanyIdCountry.Finland ||
                    startSequence == CompanyIdCountry.Luxembourg || startSequence == CompanyIdCountry.Poland || startSequence == CompanyIdCountry.Portugal || startSequence == CompanyIdCountry.Sweden || startSequence == CompanyIdCountry.Slovenia ||
                    startSequence == CompanyIdCountry.Greece || startSequence == CompanyIdCountry.GreeceLegacy)

                    return Char.IsDigit(value);
                // Countries not listed above accept any upper-case letter as well as digits.
                return Char.IsDigit(value) || Char.IsUpper(value);
            }

            public bool IsGapValid(char value, string startSequence)
            {
                // Swiss identifiers are separated by '-' or '.', all others only by single blanks.
                if (startSequence == CompanyIdCountry.Switzerland)
                    return value == '-' || value == '.';
                return value == ' ';
            }

            public bool IsValid(PositionSlice pos)
            {
                // The country is read again from the slice, so a slice shorter than two characters
                // throws.
                var str = CompanyIdCountry.Extract(pos.GetSlice());
                if (CompanyIdCountry.IsValidCountry(str))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// These limits count the whole identifier including the country code, blanks and
        /// separators.
        /// </summary>
        private const int MinLength = 9;
        private const int MaxLength = 15;
        #region Properties

        /// <summary>
        /// Gets or sets the country of the company-id.
        /// </summary>
        public String Country { get; set; }

        /// <summary>
        /// Gets or sets the text of the company-id.
        /// </summary>
        public String Text { get; set; }

        /// <summary>
        /// Gets or sets the checksum number.
        /// </summary>
        public UInt16 Checksum { get; set; }

        /// <summary>
        /// Gets the result of the checksum calculation.
        /// </summary>
        public Boolean ChecksumCorrect { get; private set; }

        /// <summary>
        /// Checksum is ok
        /// </summary>
        public bool IsValid 
        { 
            get
            {
                return this.ChecksumCorrect;
            }
        }

        /// <summary>
        /// Gets the company-id without blanks
        /// </summary>
        public string IdCleaned
        {
            get { return CompanyIdChecksumCalculator.Clean(this.Text); }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Parses the argument and tries to create a CompanyIdentification instance.
        /// </summary>
        /// <param name="value">The value to parse.</param>
        /// <returns>A CompanyIdentification instance or null.</returns>
        public static CompanyIdentification TryParse(String value)
        {
            try
            {
                // Any exception during parsing is turned into a null result.
                return Parse(value);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parses the argument and tries to create a CompanyIdentification instance.
        /// </summary>
        /// <param name="pos">The value to parse.</param>
        /// <returns>A CompanyIdentification instance or null.</returns>
        private static CompanyIdentification TryParse(PositionSlice pos)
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
        /// Parses the argument and creates a CompanyIdentification instance.
        /// </summary>
        /// <param name="value">The value to parse.</param>
        /// <returns>A CompanyIdentification instance.</returns>
        public static CompanyIdentification Parse(String value)
        {
            // Null or empty input yields null instead of throwing.
            if (String.IsNullOrEmpty(value))
                return null;

            var result = new CompanyIdentification();
            // Set returns false when no identifier is found or no calculator accepts it, and Parse
            // then returns null.
            if (!result.Set(value))
                return null;
            return result;
        }

        /// <summary>
        /// Parses the argument and creates a CompanyIdentification instance.
        /// </summary>
        /// <param name="pos">The value to parse.</param>
        /// <returns>A CompanyIdentification instance.</returns>
        private static CompanyIdentification Parse(PositionSlice pos)
        {
            if (pos == null)
                return null;

            var result = new CompanyIdentification();
            if (!result.Set(pos))
                return null;
            return result;
        }

        private Boolean Set(String line)
        {
            var reader = new LetterDigitNumberReader(line, new CompanyIdValidator());
            var result = reader.Read();
            // Only the first identifier found in the line is used; further ones are ignored.
            var item = result.FirstOrDefault();
            if (item != null)
            {
                return Set(item);
            }
            return false;
        }

        private Boolean Set(PositionSlice pos)
        {
            Assertor.CheckArgumentNull("pos", pos);
            Assertor.CheckArgumentEmpty("Text", pos.Text);

            // The slice is trimmed and upper-cased before the calculator sees it, so lower-case
            // input checks the same way.
            var value = pos.GetSlice().Trim().ToUpper();
            // A country accepted without a checksum has no calculator, so such identifiers are
            // never returned.
            var buildin = CompanyIdChecksumCalculator.TryCreate(value);
            if (buildin != null && buildin.CanCalculate(value))
            {
                this.Text = value;
                this.Country = buildin.CountryCode;
                // Extract can throw on a malformed check character; TryParse turns that into null,
                // while Parse lets it pass.
                this.Checksum = buildin.Extract(value);
                this.ChecksumCorrect = buildin.IsCorrect(value, this.Checksum);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Detects company-id entries in the specified string.
        /// </summary>
        /// <param name="value">The string to be searched for company-id entries.</param>
        /// <param name="throwExceptionOnFalseDetection">Value if exception should be thrown if an detection was not possible.</param>
        /// <returns>Returns a collction of parsed company-id entries.</returns>
        public static IEnumerable<CompanyIdentification> Detect(string value, bool throwExceptionOnFalseDetection = false)
        {
            // Text shorter than the minimum identifier length cannot hold an identifier and yields
            // nothing.
            if (!String.IsNullOrEmpty(value) && value.Length >= MinLength)
            {
                var reader = new LetterDigitNumberReader(value, new CompanyIdValidator());

                var myValueCollection = reader.Read();

                foreach (var letterDigit in myValueCollection)
                {
                    // With throwExceptionOnFalseDetection set, the first malformed candidate ends
                    // the enumeration with an exception.
                    var item = throwExceptionOnFalseDetection ? Parse(letterDigit) : TryParse(letterDigit);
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
        /// <returns>Returns a collection of CompanyIdentification entries.</returns>
        public static IEnumerable<CompanyIdentification> ReadFile(String filepath, Encoding encoding)
        {
            // The file stays open until the caller finishes or disposes the enumeration.
            using (FileStream stream = File.OpenRead(filepath))
            {
                using (StreamReader reader = new StreamReader(stream, encoding))
                {
                    string line = null;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Each line is searched separately, so an identifier split across two
                        // lines is not found.
                        foreach (var entry in Detect(line.Trim()))
                        {
                            yield return entry;
                        }
                    }
                }
            }
        }
        #endregion Public methods
    }
}
