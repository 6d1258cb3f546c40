/*
 * Decrypts license payloads in two layers. A Triple DES key string is recovered from Base64 with
 * this crypter, built from the numbers N and E, and that key then decrypts the Base64 data to
 * UTF-8 text. Decrypt turns a length-prefixed block stream back into bytes, one byte per block.
 */
using System;
using System.IO;
using System.Text;

namespace Alrivel.Menhir.Security
{
    public class LicenseCrypter : Rsa512RawCrypter
    {
        protected LicenseCrypter()
        {
        }

        public static LicenseCrypter Create(string n, string e)
        {
            // The string form parses both numbers as base-10 text.
            return Create(new Int512(n, 10), new Int512(e, 10));
        }

        public static LicenseCrypter Create(Int512 n, Int512 e)
        {
            return new LicenseCrypter
            {
                N = n,
                E = e
            };
        }

        public static void DecryptAsymetricData(LicenseCrypter crypter, string data, string encryptedKey, out string clearData)
        {
            var dataArray = Convert.FromBase64String(encryptedKey);
            var desKey = crypter.Decrypt(dataArray);
            var key = Encoding.UTF8.GetString(desKey);

            clearData = DecryptSymetricData(data, key);
        }

        public static string DecryptSymetricData(string data, string key)
        {
            var crypter = new TripleDesCrypter(key);

            var dataArray = Convert.FromBase64String(data);
            var clearData = crypter.Decrypt(dataArray);

            return Encoding.UTF8.GetString(clearData);
        }

        public byte[] Decrypt(byte[] data)
        {
            using (var r = new BinaryReader(new MemoryStream(data)))
            {
                // signByte
                r.ReadByte();

                // After the leading byte is read and discarded, a 32-bit count sets the output
                // size. Each following block is a length byte and then that many bytes.
                var result = new byte[r.ReadInt32()];
                var cc = 0;
                // Reading stops when PeekChar reports the end of the stream.
                while (r.PeekChar() != -1)
                {
                    // count
                    var length = r.ReadByte();

                    // value
                    var value = r.ReadBytes(length);

                    // Each block goes through the inherited Encrypt, and the result's ToString
                    // text is parsed as one output byte. So each block must come out as a value
                    // from 0 to 255, or byte.Parse throws.
                    var decoded = byte.Parse(Encrypt(new Int512(value)).ToString());

                    result[cc++] = decoded;
                }

                return result;
            }
        }
    }
}
