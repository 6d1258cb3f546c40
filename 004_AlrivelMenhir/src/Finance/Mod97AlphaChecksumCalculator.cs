using System.Linq;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Formats;

namespace Alrivel.Menhir.Finance
{
    /// <summary>
    /// ISO 7064 mod 97-10 check digits over letters and digits, as IBAN and ISO 11649 use them:
    /// letters A-Z count as 10-35, the number is taken mod 97 and the check digits are 98 minus
    /// the remainder. The text must already end with the placeholder "00" where the check digits
    /// belong, e.g. "123CH00".
    /// </summary>
    public class Mod97AlphaChecksumCalculator : IChecksumCalculator<ushort>
    {
        private const int Modulo = 97;
        private const int Complement = 98;

        private static Mod97AlphaChecksumCalculator _instance;

        public static Mod97AlphaChecksumCalculator Instance
        {
            get { return _instance ?? (_instance = new Mod97AlphaChecksumCalculator()); }
        }

        public bool CanCalculate(string str)
        {
            return !string.IsNullOrEmpty(str) && str.All(c => (c >= '0' && c <= '9') || (char.ToUpperInvariant(c) >= 'A' && char.ToUpperInvariant(c) <= 'Z'));
        }

        public ushort Calculate(string str)
        {
            Assertor.CheckArgumentEmpty("str", str);

            // Digit by digit, so numbers of any length fit; a letter adds two digits.
            int remainder = 0;
            foreach (char c in str.ToUpperInvariant())
            {
                if (c >= '0' && c <= '9')
                {
                    remainder = (remainder * 10 + (c - '0')) % Modulo;
                }
                else if (c >= 'A' && c <= 'Z')
                {
                    remainder = (remainder * 100 + (c - 'A' + 10)) % Modulo;
                }
                else
                {
                    throw new System.FormatException($"Character '{c}' is not allowed in a mod 97 number.");
                }
            }

            return (ushort)(Complement - remainder);
        }

        public bool IsCorrect(string str, ushort value)
        {
            return Calculate(str) == value;
        }
    }
}
