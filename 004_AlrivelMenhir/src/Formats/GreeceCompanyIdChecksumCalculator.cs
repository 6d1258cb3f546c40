using System;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Greece
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class GreeceCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private const UInt16 Modulo = 11;
        private static readonly UInt16[] _multipliers = new UInt16[] { 256, 128, 64, 32, 16, 8, 4, 2 };

        public override string CountryCode { get { return "GR"; } }

        public override UInt16 Extract(string str)
        {
            return UInt16.Parse(str.TrimEnd(Array.Empty<char>()).Last().ToString());
        }

        public override bool CanCalculate(string str)
        {
            str = str.TrimStart(Array.Empty<char>());
            // Both the current "EL" prefix and the legacy "GR" prefix are accepted, while
            // CountryCode always reports "GR".
            return str.StartsWith(CompanyIdCountry.Greece) || str.StartsWith(CompanyIdCountry.GreeceLegacy);
        }

        public override UInt16 Calculate(string str)
        {
            var total = CalculateMultipliers(str, _multipliers).Sum();
            // The weights are powers of two, from 256 down to 2; the remainder modulo 11, taken
            // modulo 10, is the check value.
            return (UInt16)((total % Modulo) % 10);
        }
    }
}
