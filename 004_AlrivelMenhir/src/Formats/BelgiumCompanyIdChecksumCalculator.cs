/*
 * Checks Belgian company IDs: the last two digits must equal 97 minus the body's remainder modulo
 * 97.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Belgium Company ID check-sum calculator.
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class BelgiumCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        #region Fields
        private const int Modulo = 97;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the country ID.
        /// </summary>
        /// <value>The country ID.</value>
        public override string CountryCode
        {
            get { return "BE"; }
        }
        #endregion

        public override ushort Extract(string str)
        {
            str = str.TrimEnd();
            // Takes the final two characters as the stored checksum, so the trimmed string must
            // have at least two characters.
            return ushort.Parse(str.Substring(str.Length - 2, 2));
        }

        public override bool CanCalculate(string str)
        {
            return str.TrimStart().StartsWith(this.CountryCode);
        }

        public override ushort Calculate(string str)
        {
            str = Clean(str);
            // The country prefix and the two check digits are dropped. For example, "BE0123456749"
            // gives 1234567, and 1234567 % 97 = 48, so the result is 49. A body that is a multiple
            // of 97 yields 97.
            long number = long.Parse(str.Substring(2, str.Length - 4));
            return (ushort)(Modulo - (number % Modulo));
        }
    }
}
