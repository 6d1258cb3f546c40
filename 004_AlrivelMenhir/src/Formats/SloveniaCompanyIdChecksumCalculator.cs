/*
 * Checks Slovenian company ids. The seven weights 8 down to 2 are applied through
 * CalculateMultipliers to the cleaned string. The check is 11 minus the remainder modulo 11, and
 * Extract reads the last non-whitespace character.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Slovenia
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class SloveniaCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private const UInt16 Modulo = 11;
        private static readonly UInt16[] _multipliers = new UInt16[] { 8, 7, 6, 5, 4, 3, 2 };

        public override string CountryCode { get { return CompanyIdCountry.Slovenia; } }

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
            // A total of 30 leaves 8, which gives 3. A remainder of 1 gives 10, which is mapped to
            // 0 below, and a remainder of 0 returns 11.
            var diff = Modulo - (total % Modulo);
            if (diff == 10)
                return 0;
            return (UInt16)diff;
        }
    }
}
