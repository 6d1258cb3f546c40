using System;
using System.Numerics;

namespace Alrivel.Menhir.Security
{
    /// <summary>
    /// A non-negative integer of up to 512 bits, as the RSA-512 licence keys use it.
    /// </summary>
    public struct Int512
    {
        private static readonly BigInteger Modulus = BigInteger.One << 512;

        internal Int512(BigInteger value)
        {
            Value = BigInteger.Remainder(value, Modulus);
        }

        /// <summary>
        /// Parses the digits in the given radix (2 to 16).
        /// </summary>
        public Int512(string digits, int radix)
        {
            BigInteger value = BigInteger.Zero;
            foreach (char c in digits.Trim())
            {
                int digit = Convert.ToInt32(c.ToString(), 16);
                if (digit >= radix)
                    throw new FormatException("Digit '" + c + "' is not valid in radix " + radix + ".");
                value = value * radix + digit;
            }
            Value = BigInteger.Remainder(value, Modulus);
        }

        /// <summary>
        /// The unsigned little-endian value of the bytes.
        /// </summary>
        public Int512(byte[] bytes)
        {
            var unsigned = new byte[bytes.Length + 1];
            Array.Copy(bytes, unsigned, bytes.Length);
            Value = BigInteger.Remainder(new BigInteger(unsigned), Modulus);
        }

        internal BigInteger Value { get; }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
