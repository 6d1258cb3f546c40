/*
 * Checks Irish company ids whose cleaned form starts with IE and ends in a letter. The weights 8
 * down to 2 are summed through CalculateMultipliers and reduced modulo 23, and the final letter is
 * turned into a number.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Irland
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class IrlandCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        /// <summary>
        /// Subtracting 64 maps 'A' (65) to 1 and 'V' to 22. 'W' is mapped to 0, so each of the 23
        /// possible remainders has its own letter.
        /// </summary>
        private const UInt16 AsciiDelta = 64;
        private const UInt16 Modulo = 23;
        private static readonly UInt16[] _multipliers = new UInt16[] { 8, 7, 6, 5, 4, 3, 2 };

        public override string CountryCode { get { return CompanyIdCountry.Irland; } }

        public override UInt16 Extract(string str)
        {
            return AsciiTranslate(str.TrimEnd(Array.Empty<char>()).Last());
        }

        public override bool CanCalculate(string str)
        {
            str = Clean(str);
            return str.StartsWith(CountryCode) && Char.IsLetter(str.Last());
        }

        public override UInt16 Calculate(string str)
        {
            var total = CalculateMultipliers(str, _multipliers).Sum();
            // For a total of 100 the remainder is 8, which is the value of 'H'.
            return (UInt16)(total % Modulo);
        }

        private UInt16 AsciiTranslate(char value)
        {
            value = Char.ToUpper(value);
            if (value == 'W')
                return 0;
            return (UInt16)(value - AsciiDelta);
        }

        private char AsciiTranslate(UInt16 value)
        {
            if (value == 0)
                return 'W';
            return (char)(value + AsciiDelta);
        }
    }
}
