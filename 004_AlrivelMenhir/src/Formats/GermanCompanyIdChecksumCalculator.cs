/*
 * Computes the check digit of a German company ID by chaining over its first eight digits. Each
 * digit is added to a running remainder modulo 10 (0 becomes 10), then doubled modulo 11. The
 * check digit is 11 minus the final remainder, and 10 is mapped to 0.
 */
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// German Company ID check-sum calculator.
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class GermanCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        #region Fields
        /// <summary>
        /// The counter is compared before it is incremented, so the loop stops after the eighth
        /// digit, not the seventh.
        /// </summary>
        private const int ChiffreCounter = 7;

        private const int Modulo10 = 10;

        private const int Modulo11 = 11;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the country ID.
        /// </summary>
        /// <value>The country ID.</value>
        public override string CountryCode
        {
            get { return "DE"; }
        }
        #endregion

        public override ushort Extract(string str)
        {
            // The last non-blank character must be a digit, or ushort.Parse throws.
            return ushort.Parse(str.TrimEnd().Last().ToString());
        }

        public override bool CanCalculate(string str)
        {
            return str.TrimStart().StartsWith(this.CountryCode);
        }

        public override ushort Calculate(string str)
        {
            int product = 0;
            var reste = Modulo10;
            ushort counter = 0;
            // The raw string is scanned, but the IsDigit test skips "DE" and any separators.
            foreach (var chiffre in str)
            {
                if (char.IsDigit(chiffre))
                {
                    var iChiffre = ushort.Parse(chiffre.ToString());
                    product = iChiffre + reste;
                    product = (iChiffre + reste) % Modulo10;
                    // A zero sum is treated as 10. Because of this, the doubled value modulo 11 is
                    // never 0, so reste always stays between 1 and 10.
                    if (product == 0)
                    {
                        product = Modulo10;
                    }

                    reste = (2 * product) % Modulo11;
                    if (ChiffreCounter <= counter++)
                    {
                        break;
                    }
                }
            }

            // For example, digits 12345678 give remainders 2,8,2,1,1,3,9,3, so 11 - 3 = 8. A final
            // remainder of 1 would give 10, which is returned as 0.
            var checksum = Modulo11 - reste;
            if (checksum - Modulo10 == 0)
            {
                return 0;
            }

            return (ushort)checksum;
        }
    }
}
