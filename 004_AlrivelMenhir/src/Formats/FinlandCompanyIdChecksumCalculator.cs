/*
 * Checks Finnish company ids. The weights 7, 9, 10, 5, 8, 4, 2 are applied through
 * CalculateMultipliers and the total is reduced modulo 11. Extract reads the last non-whitespace
 * character as the check digit.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Finland
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class FinlandCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private const UInt16 Modulo = 11;
        private static readonly UInt16[] _multipliers = new UInt16[] { 7, 9, 10, 5, 8, 4, 2 };

        public override string CountryCode { get { return CompanyIdCountry.Finland; } }

        public override UInt16 Extract(string str)
        {
            // If the last character is not a digit, UInt16.Parse throws a FormatException.
            return UInt16.Parse(str.TrimEnd(Array.Empty<char>()).Last().ToString());
        }

        public override bool CanCalculate(string str)
        {
            return str.TrimStart(Array.Empty<char>()).StartsWith(CountryCode);
        }

        public override UInt16 Calculate(string str)
        {
            // For a total of 25, 25 modulo 11 is 3, and 11 minus 3 gives a check of 8.
            var total = CalculateMultipliers(str, _multipliers).Sum();
            // A total divisible by 11 gives 0.
            return (UInt16)((Modulo - (total % Modulo)) % Modulo);
        }
    }
}
