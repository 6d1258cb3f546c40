using System.Security.Cryptography;
using System.Text;

namespace Alrivel.Menhir.Security
{
    /// <summary>
    /// TripleDES (ECB, PKCS7) with the MD5 hash of the key text as the key. Decrypting with
    /// another key throws a CryptographicException as a rule.
    /// </summary>
    public class TripleDesCrypter
    {
        private readonly byte[] _key;

        public TripleDesCrypter(string key)
        {
            using (var md5 = MD5.Create())
                _key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
        }

        public byte[] Encrypt(byte[] data)
        {
            using (var des = Create())
            using (var transform = des.CreateEncryptor())
                return transform.TransformFinalBlock(data, 0, data.Length);
        }

        public byte[] Decrypt(byte[] data)
        {
            using (var des = Create())
            using (var transform = des.CreateDecryptor())
                return transform.TransformFinalBlock(data, 0, data.Length);
        }

        private TripleDES Create()
        {
            var des = TripleDES.Create();
            des.Key = _key;
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }
    }
}
