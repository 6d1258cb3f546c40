/*
 * Checks Italian company ids. Ten alternating weights of 1 and 2 are applied through
 * CalculateMultipliers, and each weighted value passes through GetDigitSum before summing. The
 * check digit is the last non-whitespace character.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Alrivel.Menhir.Maths;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Italy
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class ItalyCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private const UInt16 Modulo = 10;
        private static readonly UInt16[] _multipliers = new UInt16[] { 1, 2, 1, 2, 1, 2, 1, 2, 1, 2 };

        public override string CountryCode { get { return CompanyIdCountry.Italy; } }

        public override UInt16 Extract(string str)
        {
            return UInt16.Parse(str.TrimEnd(Array.Empty<char>()).Last().ToString());
        }

        public override bool CanCalculate(string str)
        {
            return str.TrimStart(Array.Empty<char>()).StartsWith(CountryCode);
        }

        public override UInt16 Calculate(string str)
        {
            var total = CalculateMultipliers(str, _multipliers).Sum(x => x.GetDigitSum());
            // Takes the distance from the total up to the next multiple of 10. A total of 37 gives
            // 3, and a total of 40 gives 0.
            return (UInt16)((Modulo - (total % Modulo)) % Modulo);
        }
    }
}
