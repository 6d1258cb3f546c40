/*
 * Names the two-letter country codes that have layouts in IbanTemplate, with each of the 32
 * constants keying one entry there. It decides whether a code is a known region by passing it
 * through .NET RegionInfo and comparing the region name that comes back.
 */
using System.Globalization;

using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Finance
{
    public static class IbanCountry
    {
        public const string Switzerland = "CH";
        public const string Liechtenstein = "LI";
        public const string Germany = "DE";
        public const string Austria = "AT";
        public const string Italy = "IT";
        public const string Belgium = "BE";
        public const string Bulgaria = "BG";
        public const string Denmark = "DK";
        public const string Estonia = "EE";
        public const string Finland = "FI";
        public const string French = "FR";
        public const string Greece = "GR";
        public const string Ireland = "IE";
        public const string Island = "IS";
        public const string Latvia = "LV";
        public const string Lithuania = "LT";
        public const string Luxembourg = "LU";
        public const string Malta = "MT";
        public const string Monaco = "MC";
        public const string Netherlands = "NL";
        public const string Norway = "NO";
        public const string Poland = "PL";
        public const string Portugal = "PT";
        public const string Romania = "RO";
        public const string Sweden = "SE";
        public const string Slovakia = "SK";
        public const string Slovenia = "SI";
        public const string Spain = "ES";
        public const string CzechRepublic = "CZ";
        public const string Hungary = "HU";
        public const string GreatBritain = "GB";
        public const string Cyprus = "CY";

        public static bool IsCountryCodeValid(string countryCode)
        {
            string iso = GetTwoLetterIsoName(countryCode);
            // A code is valid only when RegionInfo accepts it and its TwoLetterISORegionName
            // matches the input under StringHelper.IsSame; an unknown code yields null and does
            // not match.
            return StringHelper.IsSame(countryCode, iso);
        }

        public static string GetTwoLetterIsoName(string country)
        {
            try
            {
                // RegionInfo throws ArgumentException for an unknown name and
                // ArgumentNullException for null; the catch turns both into null.
                RegionInfo regionInfo = new RegionInfo(country);
                return regionInfo?.TwoLetterISORegionName;
            }
            catch
            {
                return null;
            }
        }
    }
}
