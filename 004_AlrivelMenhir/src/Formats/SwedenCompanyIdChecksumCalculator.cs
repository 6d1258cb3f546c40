/*
 * Checks Swedish company ids. The nine characters after the country code get alternating weights
 * of 2 and 1 through CalculateMultipliers and GetDigitSum. The check is the distance up to the
 * next multiple of 10.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Alrivel.Menhir.Maths;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Sweden
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class SwedenCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private const UInt16 Modulo = 10;
        private static readonly UInt16[] _multipliers = new UInt16[] { 2, 1, 2, 1, 2, 1, 2, 1, 2 };

        public override string CountryCode { get { return CompanyIdCountry.Sweden; } }

        public override bool CanCalculate(string str)
        {
            return str.TrimStart(Array.Empty<char>()).StartsWith(CountryCode);
        }

        public override UInt16 Extract(string str)
        {
            str = str.TrimEnd(Array.Empty<char>());
            // The check is the third character from the end. In a 14-character id, SE plus twelve
            // digits, that is index 11, right after the nine summed characters.
            return UInt16.Parse(str.Substring(str.Length - 3, 1));
        }

        public override UInt16 Calculate(string str)
        {
            str = Clean(str);
            var total = CalculateMultipliers(str.Substring(2, 9), _multipliers).Sum(x => x.GetDigitSum());
            return (UInt16)((Modulo - (total % Modulo)) % Modulo);
        }
    }
}
