/*
 * Checks Spanish company ids. The cleaned string must start with ES and have either a letter in
 * third place or a letter or digit at the end. Seven alternating weights of 2 and 1 are then
 * applied through CalculateMultipliers.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Alrivel.Menhir.Maths;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Spain
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class SpainCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private const UInt16 Modulo = 10;
        private static readonly UInt16[] _multipliers = new UInt16[] { 2, 1, 2, 1, 2, 1, 2 };

        public override string CountryCode { get { return CompanyIdCountry.Spain; } }

        public override UInt16 Extract(string str)
        {
            // If the last character is a letter, UInt16.Parse throws.
            return UInt16.Parse(str.TrimEnd(Array.Empty<char>()).Last().ToString());
        }

        public override bool CanCalculate(string str)
        {
            str = Clean(str);
            return str.StartsWith(CountryCode) && (Char.IsLetter(str[2]) || Char.IsLetterOrDigit(str.Last()));
        }

        public override UInt16 Calculate(string str)
        {
            // A total of 23 gives a check of 7.
            var total = CalculateMultipliers(str, _multipliers).Sum(x => x.GetDigitSum());
            // The weighted digits are reduced to digit sums, as for Italy; a total divisible by 10
            // gives 0.
            return (UInt16)((Modulo - (total % Modulo)) % Modulo);
        }
    }
}
