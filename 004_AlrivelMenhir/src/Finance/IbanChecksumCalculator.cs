/*
 * Computes an IBAN's check digits by moving the country code and a "00" placeholder behind the
 * identification, as the IBAN check rearranges it, and passing the result to
 * Mod97AlphaChecksumCalculator. One shared instance is created on first access.
 */
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Finance
{
    public class IbanChecksumCalculator
    {
        private const int PrefixLength = 2;

        private static IbanChecksumCalculator _instance;

        public static IbanChecksumCalculator Instance
        {
            get
            {
                return _instance ?? (_instance = new IbanChecksumCalculator());
            }
        }

        public ushort Calculate(string prefix, string identification)
        {
            Assertor.CheckArgumentLength("prefix", prefix, PrefixLength, PrefixLength);
            Assertor.CheckArgumentEmpty("identification", identification);

            // Example: "CH" with "00762011623852957" gives "00762011623852957CH00".
            string joinedValue = identification + prefix[0] + prefix[1] + "00";
            return Mod97AlphaChecksumCalculator.Instance.Calculate(joinedValue);
        }
    }
}
