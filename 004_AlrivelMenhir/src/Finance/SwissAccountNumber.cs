using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Formats;
using Alrivel.Menhir.Text;

namespace Alrivel.Menhir.Finance
{
    /// <summary>
    /// Swiss postal account number (ESR participant number): a 2-digit prefix, up to 6 digits and
    /// a recursive mod 10 check digit, written "01-162-8" or, on the coding line, "010001628".
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Account = {Formatted}")]
    public class SwissAccountNumber
    {
        public const int PrefixLength = 2;
        public const int NumberLength = 6;
        /// <summary> 2 + 6 + 1 = 9. </summary>
        public const int Length = 9;

        private const char Separator = '-';

        public string Prefix { get; private set; }

        /// <summary> The middle part, left-padded with zeros to 6 digits. </summary>
        public string Number { get; private set; }

        public ushort Checksum { get; private set; }

        public bool ChecksumCorrect { get; private set; }

        public bool IsValid => ChecksumCorrect;

        /// <summary> The 9 digits as on the coding line, e.g. "010001628". </summary>
        public string Text => $"{Prefix}{Number}{Checksum}";

        /// <summary> The written form without padding zeros, e.g. "01-162-8". </summary>
        public string Formatted => $"{Prefix}{Separator}{int.Parse(Number, CultureInfo.InvariantCulture)}{Separator}{Checksum}";

        /// <summary>
        /// Reads "01-162-8" or "010001628"; throws FormatException for anything else. A wrong
        /// check digit does not throw, it only leaves ChecksumCorrect false.
        /// </summary>
        public static SwissAccountNumber Parse(string value)
        {
            Assertor.CheckArgumentEmpty("value", value);
            value = value.Trim();

            string[] parts = value.Split(Separator);
            if (parts.Length == 1 && value.Length == Length)
            {
                parts = new[] { value.Substring(0, PrefixLength), value.Substring(PrefixLength, NumberLength), value.Substring(Length - 1) };
            }

            if (parts.Length != 3 || parts[0].Length != PrefixLength || parts[1].Length < 1 || parts[1].Length > NumberLength
                || parts[2].Length != 1 || !parts.All(x => x.All(c => c >= '0' && c <= '9')))
            {
                throw new FormatException($"'{value}' is not a Swiss postal account number.");
            }

            var result = new SwissAccountNumber
            {
                Prefix = parts[0],
                Number = parts[1].PadLeft(NumberLength, '0'),
                Checksum = ushort.Parse(parts[2], CultureInfo.InvariantCulture),
            };
            result.ChecksumCorrect = SwissPayInSlipChecksumCalculator.Instance.IsCorrect(result.Prefix + result.Number, result.Checksum);
            return result;
        }

        public static SwissAccountNumber TryParse(string value)
        {
            try
            {
                return Parse(value);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds account numbers written with dashes ("01-162-8") in the text; with validOnly set,
        /// those with a wrong check digit are left out. Lazy, like the other detectors.
        /// </summary>
        public static IEnumerable<SwissAccountNumber> Detect(string text, bool validOnly)
        {
            if (string.IsNullOrEmpty(text))
            {
                yield break;
            }

            var reader = new LetterDigitNumberReader(text, new AccountNumberValidator());
            foreach (PositionSlice pos in reader.Read())
            {
                var account = TryParse(pos.GetSlice());
                if (account != null && (!validOnly || account.IsValid))
                {
                    yield return account;
                }
            }
        }

        /// <summary>
        /// Tokens of two digits, a dash, 1 to 6 digits, a dash and one digit.
        /// </summary>
        private class AccountNumberValidator : ILetterDigitNumberValidator
        {
            private static readonly Regex Pattern = new Regex(@"^\d{2}-\d{1,6}-\d$", RegexOptions.CultureInvariant);

            public ushort MinLength => 6;

            public ushort MaxLength => 11;

            public ushort StartSequenceLength => PrefixLength;

            public bool IsolatedStartSequenceMandatory => true;

            public bool IsStartSequenceValid(string value)
            {
                return char.IsDigit(value[0]) && char.IsDigit(value[1]);
            }

            public bool IsPositionValid(char value, string startSequence)
            {
                return char.IsDigit(value) || value == Separator;
            }

            public bool IsGapValid(char value, string startSequence)
            {
                return false;
            }

            public bool IsValid(PositionSlice pos)
            {
                return Pattern.IsMatch(pos.GetSlice());
            }
        }
    }
}
