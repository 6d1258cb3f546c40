using System.Numerics;

namespace Alrivel.Menhir.Security
{
    /// <summary>
    /// The raw RSA operation on 512-bit numbers, without padding: the result is value^E mod N.
    /// With the public exponent it encrypts, with the private one it decrypts.
    /// </summary>
    public class Rsa512RawCrypter
    {
        protected Rsa512RawCrypter()
        {
        }

        public Int512 N { get; set; }

        public Int512 E { get; set; }

        public Int512 Encrypt(Int512 value)
        {
            return new Int512(BigInteger.ModPow(value.Value, E.Value, N.Value));
        }
    }
}
