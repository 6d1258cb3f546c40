/*
 * Gives shared MD5, SHA-1 and SHA-512 engines, each created on first access, and forwards 32- and
 * 64-bit FNV-1a string hashing to HashCodeGenerator.
 */
namespace Alrivel.Menhir.Security
{
	public static class Hasher
	{
		/// <summary>
		/// Null until Md5 is first read; afterwards every read returns this same engine.
		/// </summary>
		static HashAlgorithmEngine _md5;
		public static HashAlgorithmEngine Md5 => _md5 ?? (_md5 = new HashAlgorithmEngine(HashAlgorithmEngine.HashType.MD5));

		static HashAlgorithmEngine _sha1;
		public static HashAlgorithmEngine Sha1 => _sha1 ?? (_sha1 = new HashAlgorithmEngine(HashAlgorithmEngine.HashType.SHA1));

		static HashAlgorithmEngine _sha512;
		public static HashAlgorithmEngine Sha512 => _sha512 ?? (_sha512 = new HashAlgorithmEngine(HashAlgorithmEngine.HashType.SHA512));

		public static uint GetFNV1aHashCode32(string value) => HashCodeGenerator.GetFNV1aHashCode32(value);

		public static ulong GetFNV1aHashCode64(string value) => HashCodeGenerator.GetFNV1aHashCode64(value);
	}
}
