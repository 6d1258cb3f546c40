/*
 * Recovers licence text in two stages: a raw RSA-style step over Int512 values unwraps a TripleDES
 * key, and that key then decrypts the Base64 payload. Instances come only from Create, which sets
 * the modulus N and exponent E; DecryptAsymetricData chains Decrypt and DecryptSymetricData.
 */
using System;
using System.IO;
using System.Text;
using Alrivel.Menhir.Security;

namespace Alrivel.Menhir.Base
{
  /// <summary>
  /// Hybrid projection between RSA and TripleDES, client encrypt the TripleDES key using the 
  /// given public keys ('n' and 'e'), the client decrypts the key using KeyGenerator-private key.
  /// </summary>
  public class licenceCrypter : Rsa512RawCrypter
  {
    protected licenceCrypter() 
      : base()
    {
    }

    public static licenceCrypter Create(string n, string e)
    {
      // Both strings are parsed as base-10 numbers.
      return Create(new Int512(n, 10), new Int512(e, 10));
    }

    public static licenceCrypter Create(Int512 n, Int512 e)
    {
      return new licenceCrypter
        {
          N = n,
          E = e
        };
    }

    public static void DecryptAsymetricData(licenceCrypter crypter, string data, string encryptedKey, out string clearData)
    {
      byte[] encryptedKeyBytes = Convert.FromBase64String(encryptedKey);
      byte[] decryptKeyBytes = crypter.Decrypt(encryptedKeyBytes);
      string decryptKey = Encoding.UTF8.GetString(decryptKeyBytes);

      clearData = DecryptSymetricData(data, decryptKey);
    }
    public static string DecryptSymetricData(string data, string key)
    {
      TripleDesCrypter tripleCrypter = new TripleDesCrypter(key);
      byte[] dataBytes = Convert.FromBase64String(data);
      byte[] decryptDataBytes = tripleCrypter.Decrypt(dataBytes);

      return Encoding.UTF8.GetString(decryptDataBytes);
    }

    /// <summary>
    /// Input layout is a version byte, a 32-bit little-endian count of output bytes, then blocks,
    /// each prefixed by a length byte. Each block is raised with E via Encrypt and must give a
    /// number from 0 to 255, which becomes one output byte; blocks beyond the count overflow the
    /// result array.
    /// </summary>
    public byte[] Decrypt(byte[] data)
    {
      using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
      {
        byte version = reader.ReadByte();
        int byteLength = reader.ReadInt32();
        byte[] result = new byte[byteLength];
        int resultIndex = 0;
        while (reader.PeekChar() != -1)
        {
          byte length = reader.ReadByte();
          byte[] currentBytes = reader.ReadBytes(length);
          Int512 current = Encrypt(new Int512(currentBytes));
          byte resultByte = byte.Parse(current.ToString());
          result[resultIndex++] = resultByte;
        }
        return result;
      }
    }
  }
}
