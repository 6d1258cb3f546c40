using Alrivel.Menhir.Base;
using Alrivel.Menhir.Formats;

namespace Alrivel.Menhir.Finance
{
    /// <summary>
    /// Check digit of the Swiss pay-in slip (ESR/QR reference, amount and postal account): the
    /// recursive modulo 10 method. The check digit is not part of the text passed in.
    /// </summary>
    public class SwissPayInSlipChecksumCalculator : IChecksumCalculator<ushort>
    {
        private static readonly ushort[] _carryTable = new ushort[] { 0, 9, 4, 6, 8, 2, 7, 1, 3, 5 };

        private static SwissPayInSlipChecksumCalculator _instance;

        public static SwissPayInSlipChecksumCalculator Instance
        {
            get { return _instance ?? (_instance = new SwissPayInSlipChecksumCalculator()); }
        }

        public bool CanCalculate(string str)
        {
            return !string.IsNullOrEmpty(str) && str.HasDigitsOnly();
        }

        public ushort Calculate(string str)
        {
            Assertor.CheckArgumentEmpty("str", str);
            if (!str.HasDigitsOnly())
            {
                throw new System.FormatException("Only digits are allowed in a pay-in slip number.");
            }

            int carry = 0;
            foreach (char c in str)
            {
                carry = _carryTable[(carry + (int)char.GetNumericValue(c)) % 10];
            }

            return (ushort)((10 - carry) % 10);
        }

        public bool IsCorrect(string str, ushort value)
        {
            return CanCalculate(str) && Calculate(str) == value;
        }
    }
}
