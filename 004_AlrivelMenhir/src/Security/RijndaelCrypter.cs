using System.Security.Cryptography;
using System.Text;

namespace Alrivel.Menhir.Security
{
    /// <summary>
    /// Rijndael (AES-256, CBC, PKCS7); key and IV are derived from the key text. Decrypting with
    /// another key throws a CryptographicException as a rule (the padding does not fit).
    /// </summary>
    public class RijndaelCrypter
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("Alrivel.Menhir.RijndaelCrypter");

        private readonly byte[] _key;
        private readonly byte[] _iv;

        public RijndaelCrypter(string key)
        {
            using (var derived = new Rfc2898DeriveBytes(key, Salt, 1000))
            {
                _key = derived.GetBytes(32);
                _iv = derived.GetBytes(16);
            }
        }

        public byte[] Encrypt(byte[] data)
        {
            using (var rijndael = Create())
            using (var transform = rijndael.CreateEncryptor())
                return transform.TransformFinalBlock(data, 0, data.Length);
        }

        public byte[] Decrypt(byte[] data)
        {
            using (var rijndael = Create())
            using (var transform = rijndael.CreateDecryptor())
                return transform.TransformFinalBlock(data, 0, data.Length);
        }

        private Rijndael Create()
        {
            var rijndael = Rijndael.Create();
            rijndael.Key = _key;
            rijndael.IV = _iv;
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;
            return rijndael;
        }
    }
}
