/*
 * Checks Luxembourg company ids. The digits between the country code and the last two characters
 * are read as one number and reduced modulo 89. Extract reads the last two characters as the check
 * number.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Checksum calculation for Luxembourg
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public class LuxembourgCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private const int Modulo = 89;

        public override string CountryCode { get { return CompanyIdCountry.Luxembourg; } }

        public override UInt16 Extract(string str)
        {
            str = str.TrimEnd(Array.Empty<char>());
            return UInt16.Parse(str.Substring(str.Length - 2, 2));
        }

        public override bool CanCalculate(string str)
        {
            return str.TrimStart(Array.Empty<char>()).StartsWith(CountryCode);
        }

        public override UInt16 Calculate(string str)
        {
            str = Clean(str);
            // For "LU12345613", the middle "123456" modulo 89 is 13.
            return (UInt16)(Int64.Parse(str.Substring(2, str.Length - 4)) % Modulo);
        }
    }
}
