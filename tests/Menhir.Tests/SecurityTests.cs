using System.IO;
using System.Security.Cryptography;
using System.Text;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Security;
using Xunit;

namespace Menhir.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void HashesOfKnownInput()
        {
            Assert.Equal("90-01-50-98-3C-D2-4F-B0-D6-96-3F-7D-28-E1-7F-72", Hasher.Md5.Calculate("abc"));

            var file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            try
            {
                Assert.Equal("900150983cd24fb0d6963f7d28e17f72", IOManager.CreateFileHash(file));
                Assert.Equal("ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f",
                    IOManager.CreateFileHash(file, HashAlgorithmEngine.HashType.SHA512));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CryptersRoundTripAndRejectWrongKey()
        {
            var clear = Encoding.UTF8.GetBytes("The session key of the object server");

            var rijndael = new RijndaelCrypter("server-key");
            var cipher = rijndael.Encrypt(clear);
            Assert.NotEqual(clear, cipher);
            Assert.Equal(clear, new RijndaelCrypter("server-key").Decrypt(cipher));
            Assert.Throws<CryptographicException>(() => new RijndaelCrypter("other-key").Decrypt(cipher));

            var des = new TripleDesCrypter("licence-key").Encrypt(clear);
            Assert.Equal(clear, new TripleDesCrypter("licence-key").Decrypt(des));
            Assert.Throws<CryptographicException>(() => new TripleDesCrypter("other-key").Decrypt(des));

            // The client hands its public key over; only the client can read what the server sends.
            var client = new RSACrypter();
            var sent = new RSACrypter { PublicKeyXml = client.PublicKeyXml }.Encrypt(clear);
            Assert.Equal(clear, client.Decrypt(sent));
            Assert.Throws<CryptographicException>(() => new RSACrypter().Decrypt(sent));
        }
    }
}
