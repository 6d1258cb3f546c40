using System.Text;

namespace Alrivel.Menhir.Security
{
    /// <summary>
    /// Stable hash codes of texts (FNV-1a over the UTF-8 bytes), the same in every process.
    /// </summary>
    public static class HashCodeGenerator
    {
        public static uint GetFNV1aHashCode32(string value)
        {
            uint hash = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(value ?? string.Empty))
                hash = (hash ^ b) * 16777619;
            return hash;
        }

        public static ulong GetFNV1aHashCode64(string value)
        {
            ulong hash = 14695981039346656037;
            foreach (byte b in Encoding.UTF8.GetBytes(value ?? string.Empty))
                hash = (hash ^ b) * 1099511628211;
            return hash;
        }
    }
}
