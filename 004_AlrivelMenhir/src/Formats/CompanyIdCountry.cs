using System;
using System.Linq;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Static country information entity that share knowledge about company-id.
    /// </summary>
    public class CompanyIdCountry
    {
        public const UInt16 CountryCodeLength = 2;

        public const String Switzerland = "CH";
        public const String Germany = "DE";
        public const String Austria = "AT";
        public const String French = "FR";
        public const String Italy = "IT";
        public const String Netherlands = "NL";
        public const String Belgium = "BE";
        public const String Denmark = "DK";
        public const String Luxembourg = "LU";
        public const String Poland = "PL";
        public const String Spain = "ES";
        public const String Portugal = "PT";
        public const String Irland = "IE";
        public const String Finland = "FI";
        public const String Sweden = "SE";
        public const String Slovenia = "SI";
        public const String Greece = "EL";
        public const String GreeceLegacy = "GR";

        /// <summary>
        /// Countries with their own checksum calculation.
        /// </summary>
        private static readonly string[] _knownCountries = new[]
        {
			Switzerland, Germany, Austria, French, Italy, Netherlands, Belgium, Denmark, Luxembourg, Poland,
            Spain, Portugal, Irland, Finland, Sweden, Slovenia, Greece, GreeceLegacy
        };

        /// <summary>
        /// Countries recognised as company identifiers but not checked with a checksum; "HU"
        /// appears twice, which does not change the result.
        /// </summary>
        private static readonly string[] _unknownCountries = new[]
        {
            "AD", 
            "BG", 
            "EE", 
            "GI", 
            "IS", 
            "LV", 
            "LT", 
            "MT",
            "NO", 
            "RO", 
            "SK", 
            "CZ", 
            "HU", 
            "CY", 
            "GB", 
            "HU", 
            "HR", 
        };

        /// <summary>
        /// Determines whether the parameter identifies a country we support for company-id.
        /// </summary>
        /// <param name="countryCode">The country code</param>
        /// <returns>
        /// <c>true</c> if the specified country code is Valid country; otherwise, <c>false</c>.
        /// </returns>
        public static Boolean IsValidCountry(String countryCode)
        {
            // A code counts as valid if it is in either list.
            return CompanyIdCountry.IsValidKnowCountry(countryCode) || CompanyIdCountry.IsValidUnknowCountry(countryCode);
        }

        /// <summary>
        /// Determines whether the parameter identifies a country we can calc the code.
        /// </summary>
        /// <param name="countryCode">The country code.</param>
        /// <returns>
        /// <c>true</c> if the specified country code is valid knowcountry; otherwise, <c>false</c>.
        /// </returns>
        public static Boolean IsValidKnowCountry(String countryCode)
        {
            return _knownCountries.Any(x => x.IsSame(countryCode));
        }

        /// <summary>
        /// Determines whether the parameter identifies a country that is accepted without checksum calculation.
        /// </summary>
        /// <param name="countryCode">The country code.</param>
        /// <returns>
        ///   <c>true</c> if the specified country code is a valid unknown country; otherwise, <c>false</c>.
        /// </returns>
        public static Boolean IsValidUnknowCountry(String countryCode)
        {
            return _unknownCountries.Any(x => x.IsSame(countryCode));
        }

        /// <summary>
        /// Extract the two start sequences as a country.
        /// </summary>
        /// <param name="str">The string or this value where the country code should be extracted.</param>
        /// <returns>A extracted country</returns>
        public static string Extract(string str)
        {
            // Strings shorter than two characters after leading trimming make Substring throw.
            return str.TrimStart(Array.Empty<char>()).Substring(0, CountryCodeLength).ToUpper();
        }
    }
}
