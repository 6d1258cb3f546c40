/*
 * Shared base for per-country company ID check-sum calculators. TryCreate reads the country code
 * through CompanyIdCountry.Extract and returns the matching subclass, a generic one for other
 * accepted codes, or null. Each subclass supplies CanCalculate to recognise its format, Extract to
 * read the stored check value and Calculate to recompute it. IsCorrect compares Calculate's result
 * with a supplied value. Clean and CalculateMultipliers are helpers the subclasses share.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Company ID check-sum calculator.
    /// </summary>
    [DebuggerDisplay("CID: {CountryCode}")]
    public abstract class CompanyIdChecksumCalculator : IChecksumCalculator<ushort>
    {
        public abstract string CountryCode { get; }

        public abstract ushort Calculate(string str);

        public abstract ushort Extract(string str);

        public abstract bool CanCalculate(string str);

        /// <summary>
        /// Only Calculate is consulted here. The caller must supply the expected value, usually one
        /// read with Extract.
        /// </summary>
        public virtual bool IsCorrect(string str, ushort value)
        {
            return this.Calculate(str) == value;
        }

        /// <summary>
        /// Trims the string and keeps only letters and digits; null comes back as null. For
        /// example, " CHE-123.456.789 " becomes "CHE123456789".
        /// </summary>
        public static string Clean(string str)
        {
            if (str == null)
            {
                return null;
            }
            else
            {
                return new string(str.Trim().Where(c => char.IsLetterOrDigit(c)).ToArray());
            }
        }

        /// <summary>
        /// Returns one product per weight, pairing the n-th digit of the string with the n-th
        /// weight. Letters and punctuation are skipped, and digits beyond the number of weights are
        /// ignored. If there are fewer digits than weights, the unused slots stay 0.
        /// </summary>
        protected static long[] CalculateMultipliers(string str, ushort[] multipliers)
        {
            long[] products = new long[multipliers.Length];
            ushort counter = 0;
            foreach (var chiffre in str)
            {
                if (char.IsDigit(chiffre))
                {
                    var iChiffre = ushort.Parse(chiffre.ToString());
                    var multiplier = multipliers[counter];
                    products[counter] = iChiffre * multiplier;
                    // Stopping here keeps counter inside the weights array.
                    if (multipliers.Length == ++counter)
                    {
                        break;
                    }
                }
            }

            return products;
        }

        /// <summary>
        /// Chooses the calculator purely from the extracted country code. "EL" and "GR" both map to
        /// the Greek calculator. Unlisted codes get a GenericCompanyIdChecksumCalculator only if
        /// CompanyIdCountry accepts them; otherwise the result is null.
        /// </summary>
        public static CompanyIdChecksumCalculator TryCreate(string str)
        {
            var country = CompanyIdCountry.Extract(str);
            switch (country)
            {
                case "CH":
                    return new SwissCompanyIdChecksumCalculator();
                case "DE":
                    return new GermanCompanyIdChecksumCalculator();
                case "AT":
                    return new AustriaCompanyIdChecksumCalculator();
                case "FR":
                    return new FrenchCompanyIdChecksumCalculator();
                case "IT":
                    return new ItalyCompanyIdChecksumCalculator();
                case "NL":
                    return new NetherlandsCompanyIdChecksumCalculator();
                case "BE":
                    return new BelgiumCompanyIdChecksumCalculator();
                case "DK":
                    return new DenmarkCompanyIdChecksumCalculator();
                case "LU":
                    return new LuxembourgCompanyIdChecksumCalculator();
                case "PL":
                    return new PolandCompanyIdChecksumCalculator();
                case "ES":
                    return new SpainCompanyIdChecksumCalculator();
                case "PT":
                    return new PortugalCompanyIdChecksumCalculator();
                case "IE":
                    return new IrlandCompanyIdChecksumCalculator();
                case "FI":
                    return new FinlandCompanyIdChecksumCalculator();
                case "SE":
                    return new SwedenCompanyIdChecksumCalculator();
                case "SI":
                    return new SloveniaCompanyIdChecksumCalculator();
                case "EL":
                case "GR":
                    return new GreeceCompanyIdChecksumCalculator();
                default:
                    if (CompanyIdCountry.IsValidUnknowCountry(country))
                    {
                        return new GenericCompanyIdChecksumCalculator(country);
                    }

                    return null;
            }
        }
    }
}
