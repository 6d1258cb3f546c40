using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Alrivel.Menhir.Security
{
    /// <summary>
    /// Calculates hashes of texts, streams and bytes. The result is the hex text of
    /// BitConverter, in pairs separated by dashes ("AB-CD-..").
    /// </summary>
    public class HashAlgorithmEngine : IDisposable
    {
        public enum HashType
        {
            MD5,
            SHA1,
            SHA512
        }

        private readonly HashAlgorithm _algorithm;

        public HashAlgorithmEngine(HashType type)
        {
            switch (type)
            {
                case HashType.SHA1:
                    _algorithm = SHA1.Create();
                    break;
                case HashType.SHA512:
                    _algorithm = SHA512.Create();
                    break;
                default:
                    _algorithm = MD5.Create();
                    break;
            }
        }

        /// <summary>
        /// The encoding that turns a text into the bytes to hash; UTF-8 by default.
        /// </summary>
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        public string Calculate(string value)
        {
            return Calculate(Encoding.GetBytes(value ?? string.Empty));
        }

        public string Calculate(Stream stream)
        {
            lock (_algorithm)
                return BitConverter.ToString(_algorithm.ComputeHash(stream));
        }

        public string Calculate(byte[] data)
        {
            lock (_algorithm)
                return BitConverter.ToString(_algorithm.ComputeHash(data));
        }

        public void Dispose()
        {
            _algorithm.Dispose();
        }
    }
}
