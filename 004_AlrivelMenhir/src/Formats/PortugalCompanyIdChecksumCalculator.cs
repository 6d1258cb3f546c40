/*
 * Checks Portuguese company ids. The eight weights 9 down to 2 are applied through
 * CalculateMultipliers to the cleaned string. The check is 11 minus the total's remainder modulo
 * 11, and Extract reads the last non-whitespace character.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Portugal
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class PortugalCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private const UInt16 Modulo = 11;
        private static readonly UInt16[] _multipliers = new UInt16[] { 9, 8, 7, 6, 5, 4, 3, 2 };

        public override string CountryCode { get { return CompanyIdCountry.Portugal; } }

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
            // A remainder of 0 or 1 gives a check digit of 0.
            var check = Modulo - (total % Modulo);
            // A total of 50 leaves a remainder of 6, which gives a check of 5.
            return (UInt16)(check >= 10 ? 0 : check);
        }
    }
}
