using System.Security.Cryptography;

namespace Alrivel.Menhir.Security
{
    /// <summary>
    /// RSA with a new key pair: the public key travels as XML, whoever holds it encrypts with it,
    /// and only this instance decrypts with the private key.
    /// </summary>
    public class RSACrypter
    {
        private readonly RSACryptoServiceProvider _rsa = new RSACryptoServiceProvider(2048);

        /// <summary>
        /// The public key as XML; setting it makes the instance encrypt for that key's owner.
        /// </summary>
        public string PublicKeyXml
        {
            get { return _rsa.ToXmlString(false); }
            set { _rsa.FromXmlString(value); }
        }

        public byte[] Encrypt(byte[] data)
        {
            return _rsa.Encrypt(data, true);
        }

        public byte[] Decrypt(byte[] data)
        {
            return _rsa.Decrypt(data, true);
        }
    }
}
