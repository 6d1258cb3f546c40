/*
 * Checks Polish company ids. On the cleaned string, the nine weights 6, 5, 7, 2, 3, 4, 5, 6, 7 are
 * applied through CalculateMultipliers and the total is reduced modulo 11. Extract reads the last
 * non-whitespace character.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Poland
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class PolandCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private const UInt16 Modulo = 11;
        private static readonly UInt16[] _multipliers = new UInt16[] { 6, 5, 7, 2, 3, 4, 5, 6, 7 };

        public override string CountryCode { get { return CompanyIdCountry.Poland; } }

        public override bool CanCalculate(string str)
        {
            return str.TrimStart(Array.Empty<char>()).StartsWith(CountryCode);
        }

        public override UInt16 Extract(string str)
        {
            return UInt16.Parse(str.TrimEnd(Array.Empty<char>()).Last().ToString());
        }

        public override UInt16 Calculate(string str)
        {
            str = Clean(str);
            var total = CalculateMultipliers(str, _multipliers).Sum();
            // A total of 100 gives 1, since 9 times 11 is 99.
            return (UInt16)(total % Modulo);
        }
    }
}
