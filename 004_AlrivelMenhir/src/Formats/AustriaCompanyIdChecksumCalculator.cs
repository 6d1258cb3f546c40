/*
 * Computes the check digit of an Austrian company ID that starts with "ATU". The first seven
 * digits are weighted alternately by 1 and 2 through the base class's CalculateMultipliers. The
 * GetDigitSum values of those products are added up, and the result is GetLastDigit of 96 minus
 * that sum.
 */
using System.Diagnostics;
using System.Linq;
using Alrivel.Menhir.Maths;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Austria Company ID check-sum calculator.
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class AustriaCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        #region Fields
        private const ushort Value96 = 96;
        /// <summary>
        /// With seven weights, only the first seven digits count. For example, "ATU12345678" yields
        /// the products 1,4,3,8,5,12,7, and the final 8 is left out.
        /// </summary>
        private static readonly ushort[] _multipliers = new ushort[] { 1, 2, 1, 2, 1, 2, 1 };
        #endregion

        #region Properties
        /// <summary>
        /// Gets the country ID.
        /// </summary>
        /// <value>The country ID.</value>
        public override string CountryCode
        {
            get { return "AT"; }
        }
        #endregion

        public override bool CanCalculate(string str)
        {
            return str.TrimStart().StartsWith("ATU");
        }

        public override ushort Extract(string str)
        {
            // The last non-blank character is the stored check digit. If it is not a digit,
            // ushort.Parse throws.
            return ushort.Parse(str.TrimEnd().Last().ToString());
        }

        public override ushort Calculate(string str)
        {
            var sum = CalculateMultipliers(str, _multipliers).Sum(x => x.GetDigitSum());

            return (ushort)(Value96 - sum).GetLastDigit();
        }
    }
}
