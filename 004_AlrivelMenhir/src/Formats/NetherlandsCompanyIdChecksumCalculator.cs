using System;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Netherlands
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class NetherlandsCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private const UInt16 Modulo = 11;
        private static readonly UInt16[] _multipliers = new UInt16[] { 9, 8, 7, 6, 5, 4, 3, 2 };

        public override string CountryCode { get { return CompanyIdCountry.Netherlands; } }

        public override bool CanCalculate(string str)
        {
            str = Clean(str);
            var last = str[str.Length - 1];
            var before = str[str.Length - 2];
            var before2 = str[str.Length - 3];
            // A Dutch identifier must end in "B" plus two digits other than "00", such as "B01";
            // strings shorter than three characters throw here.
            return str.StartsWith(CountryCode) && Char.IsDigit(last) && Char.IsDigit(before) && (last != '0' || before != '0') && before2 == 'B';
        }

        public override UInt16 Extract(string str)
        {
            str = str.TrimEnd(Array.Empty<char>());
            // The check digit sits just before the "Bxx" suffix, four characters from the end.
            return UInt16.Parse(str.Substring(str.Length - 4, 1));
        }

        public override UInt16 Calculate(string str)
        {
            str = Clean(str);
            // The country code and the last four characters (check digit and "Bxx") are dropped,
            // leaving the eight weighted digits.
            var total = CalculateMultipliers(str.Substring(2, str.Length - 6), _multipliers).Sum();
            return (UInt16)(total % Modulo);
        }
    }
}
