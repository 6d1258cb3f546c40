/*
 * Computes the check digit of a Swiss company ID starting with "CHE": a weighted sum of its first
 * eight digits, taken modulo 11.
 */
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Swiss Company ID check-sum calculator.
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class SwissCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        #region Fields
        private const int Modulo = 11;
        /// <summary>
        /// Eight weights, so only the first eight digits are weighted, and the ninth is the stored
        /// check digit that Extract reads.
        /// </summary>
        private static readonly ushort[] _multipliers = new ushort[] { 5, 4, 3, 2, 7, 6, 5, 4 };
        #endregion

        #region Properties
        /// <summary>
        /// Gets the country ID.
        /// </summary>
        /// <value>The country ID.</value>
        public override string CountryCode
        {
            get { return "CH"; }
        }
        #endregion

        public override ushort Extract(string str)
        {
            // Reads the last non-blank character as the stored check digit. A non-digit makes
            // ushort.Parse throw.
            return ushort.Parse(str.TrimEnd().Last().ToString());
        }

        public override bool CanCalculate(string str)
        {
            return str.TrimStart().StartsWith("CHE");
        }

        public override ushort Calculate(string str)
        {
            int product = 0;
            ushort counter = 0;
            // The letters of "CHE" and separators such as dots or dashes fail IsDigit and are
            // skipped.
            foreach (var chiffre in str)
            {
                if (char.IsDigit(chiffre))
                {
                    var iChiffre = ushort.Parse(chiffre.ToString());
                    var multiplier = _multipliers[counter++];
                    product += iChiffre * multiplier;
                    if (_multipliers.Length == counter)
                    {
                        break;
                    }
                }
            }

            // For example, digits 12345678 give 5+8+9+8+35+36+35+32 = 168. Then 168 % 11 = 3, so
            // the result is 11 - 3 = 8. A sum divisible by 11 gives 0.
            var temp = product % Modulo;
            return (ushort)((Modulo - temp) % Modulo);
        }
    }
}
