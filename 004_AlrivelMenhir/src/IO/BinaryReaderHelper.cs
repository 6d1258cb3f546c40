using System;
using System.IO;

namespace Alrivel.Menhir.IO
{
    /// <summary>
    /// BinaryReader utility.
    /// BinaryReaderユーティリティです。
    /// </summary>
    public static class BinaryReaderHelper
    {
        /// <summary>
        /// Reads the specified number of bytes for int64.
        /// int64による指定した数量の byte 数を読み込みます。
        /// </summary>
        /// <param name="reader">Reader.<br />Reader。</param>
        /// <param name="count">Number to read.<br />読み込む数。</param>
        /// <returns>Bytes.<br />指定した数量の byte 配列を返します。</returns>
        public static byte[] ReadLongBytes(this BinaryReader reader, long count)
        {
            // Counts up to int.MaxValue are read in a single call. ReadBytes returns a shorter
            // array at end of stream, and a negative count throws ArgumentOutOfRangeException.
            if (count <= int.MaxValue)
            {
                return reader.ReadBytes((int)count);
            }

            var buffer = new byte[count];
            var rest = count;
            while (rest > 0)
            {
                // Each chunk is at most int.MaxValue bytes, the most one ReadBytes call accepts.
                var max = Math.Min(rest, int.MaxValue);
                var minibuff = reader.ReadBytes((int)max);
                // The bytes read so far give the offset where this chunk starts in the result.
                var index = count - rest;
                Array.Copy(minibuff, 0, buffer, index, minibuff.Length);
                rest -= minibuff.Length;
            }
            return buffer;
        }
    }
}
