/*
 * Checks French company IDs laid out after cleaning as "FR", two check characters, then the
 * number. The check value is (12 + 3 × (number mod 97)) mod 97. IDs whose check characters contain
 * a letter have no numeric checksum, and both Extract and Calculate return 0 for them.
 */
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// French Company ID check-sum calculator.
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class FrenchCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        #region Fields
        private const int Adder = 12;
        private const int Multiplier = 3;
        private const int Modulo = 97;
        private const int NumberStartPos = 4;
        private const int ChecksumStartPos = 2;
        private const int ChecksumLength = 2;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the country ID.
        /// </summary>
        /// <value>The country ID.</value>
        public override string CountryCode
        {
            get { return "FR"; }
        }
        #endregion

        public override ushort Extract(string str)
        {
            str = Clean(str);
            // With a letter in the check characters this returns 0, matching Calculate, so
            // IsCorrect with the extracted value passes.
            if (this.HasAlphaChecksum(str))
            {
                return 0;
            }
            else
            {
                return ushort.Parse(str.Substring(ChecksumStartPos, ChecksumLength));
            }
        }

        public override bool CanCalculate(string str)
        {
            str = Clean(str);
            // str[3] is the second check character, so the cleaned string needs at least four
            // characters. The ID is accepted when that character is a letter, or when the string
            // does not end in a letter.
            return str.StartsWith(this.CountryCode) && (char.IsLetter(str[3]) || !char.IsLetter(str.Last()));
        }

        public override ushort Calculate(string str)
        {
            str = Clean(str);
            if (this.HasAlphaChecksum(str))
            {
                return 0;
            }
            else
            {
                // Everything after the check characters is parsed as one number. For example,
                // "FR32123456789" gives 123456789 % 97 = 39, then (12 + 117) % 97 = 32.
                long number = long.Parse(str.Substring(NumberStartPos));
                return (ushort)((Adder + (Multiplier * (number % Modulo))) % Modulo);
            }
        }

        private bool HasAlphaChecksum(string str)
        {
            return str.Substring(ChecksumStartPos, ChecksumLength).Any(c => char.IsLetter(c));
        }
    }
}
