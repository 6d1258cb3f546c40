using System;
using System.Globalization;
using System.Linq;

namespace Alrivel.Menhir.Finance
{
    /// <summary>
    /// ISO 11649 creditor reference: "RF", two mod 97 check digits and a reference of 1 to 21
    /// letters or digits, e.g. "RF18 5390 0754 7034".
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Text = {Text}")]
    public class Iso11649CreditorReference : ICreditorReference
    {
        public const string Prefix = "RF";
        private const int ChecksumLength = 2;
        private const int MinLength = 5;
        public const int MaxLength = 25;

        public Iso11649CreditorReference(ulong number)
            : this(number.ToString(CultureInfo.InvariantCulture))
        {
            Checksum = CalculateChecksum(Reference);
        }

        private Iso11649CreditorReference(string reference)
        {
            Reference = reference;
        }

        /// <summary> The part behind the check digits. </summary>
        public string Reference { get; private set; }

        public ushort Checksum { get; private set; }

        public string Text => $"{Prefix}{Checksum:D2}{Reference}";

        public string Formatted => new GroupFormatter(4, ' ').Format(Text);

        public bool IsValid => Checksum == CalculateChecksum(Reference);

        private static ushort CalculateChecksum(string reference)
        {
            // The prefix and "00" go behind the reference, as with an IBAN.
            return Mod97AlphaChecksumCalculator.Instance.Calculate(reference + Prefix + "00");
        }

        /// <summary>
        /// Throws FormatException when the text is not built like a creditor reference; the check
        /// digits are not verified, see IsValid. With cleanUp, spaces and other separators are
        /// dropped and letters upper-cased first.
        /// </summary>
        public static Iso11649CreditorReference Parse(string value, bool cleanUp)
        {
            if (cleanUp && value != null)
            {
                value = new string(value.Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
            }

            if (value == null || value.Length < MinLength || value.Length > MaxLength
                || !value.StartsWith(Prefix, StringComparison.Ordinal)
                || !value.Substring(Prefix.Length, ChecksumLength).All(c => c >= '0' && c <= '9')
                || !value.Substring(Prefix.Length + ChecksumLength).All(c => (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z')))
            {
                throw new FormatException($"'{value}' is not an ISO 11649 creditor reference.");
            }

            return new Iso11649CreditorReference(value.Substring(Prefix.Length + ChecksumLength))
            {
                Checksum = ushort.Parse(value.Substring(Prefix.Length, ChecksumLength), CultureInfo.InvariantCulture),
            };
        }

        /// <summary>
        /// Whether the text, as it stands, is a creditor reference with correct check digits.
        /// </summary>
        public static bool Is(string value)
        {
            try
            {
                return Parse(value, false).IsValid;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
