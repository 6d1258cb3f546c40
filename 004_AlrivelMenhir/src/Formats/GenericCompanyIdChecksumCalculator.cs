using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Generic Company ID check-sum calculator.
    /// </summary>
    [DebuggerDisplay("CID (generic): {CountryCode}")]
    public class GenericCompanyIdChecksumCalculator : CompanyIdChecksumCalculator
    {
        private readonly string _countryCode;

        /// <summary>
        /// Gets the country ID.
        /// </summary>
        /// <value>The country code.</value>
        public override string CountryCode
        {
            get { return this._countryCode; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericCompanyIdChecksumCalculator"/> class.
        /// </summary>
        public GenericCompanyIdChecksumCalculator(string countryCode)
        {
            this._countryCode = countryCode;
        }

        /// <summary>
        /// The cleaned string must be the country code followed only by digits. No check digit is
        /// verified.
        /// </summary>
        public override bool CanCalculate(string str)
        {
            str = Clean(str);
            if (str.StartsWith(this.CountryCode))
            {
                return str.Substring(this.CountryCode.Length).ToCharArray().All(c => char.IsDigit(c));
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Extract and Calculate always return 0, so IsCorrect holds only when the value passed is
        /// 0.
        /// </summary>
        public override ushort Extract(string str)
        {
            return 0;
        }

        public override ushort Calculate(string str)
        {
            return 0;
        }
    }
}
