/*
 * Checks Danish company ids. Any string starting with DK after leading whitespace is accepted, and
 * Calculate applies the weights 2, 7, 6, 5, 4, 3, 2, 1 through CalculateMultipliers, sums the
 * results and takes the total modulo 11.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Denmark
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class DenmarkCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private const UInt16 Modulo = 11;
        private static readonly UInt16[] _multipliers = new UInt16[] { 2, 7, 6, 5, 4, 3, 2, 1 };

        public override string CountryCode { get { return CompanyIdCountry.Denmark; } }

        public override UInt16 Extract(string str)
        {
            // Every input yields 0, so the Checksum stored for a Danish id is 0.
            return 0;
        }

        public override bool CanCalculate(string str)
        {
            return str.TrimStart(Array.Empty<char>()).StartsWith(CountryCode);
        }

        public override UInt16 Calculate(string str)
        {
            var total = CalculateMultipliers(str, _multipliers).Sum();
            // A total of 23 gives 1, and a total of 22 gives 0.
            return (UInt16)(total % Modulo);
        }
    }
}
