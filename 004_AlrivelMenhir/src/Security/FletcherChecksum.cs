/*
 * Computes Fletcher checksums of 16, 32 or 64 bits by packing bytes big-endian into blocks of
 * width/16 bytes and keeping two running sums modulo 2^(width/2) - 1.
 */
using System;
using System.Collections.Generic;

namespace Alrivel.Menhir.Security
{
	public class FletcherChecksum
	{
		private IEnumerable<ulong> Blockify(byte[] data, int blockSize)
		{
			int n = 0;
			ulong s = 0UL;
			while (n < data.Length) {
				s = (s << 8) + data[n];
				if (++n % blockSize == 0 || n == data.Length) {
					yield return s;
					s = 0UL;
				}
			}
		}

		private ulong Compute(byte[] data, int n)
		{
			var bytes = n / 16;
			var m = (ulong)(Math.Pow(2, 8 * bytes) - 1);
			var c = 0UL;
			var r = 0UL;
			foreach (var i in Blockify(data, bytes)) {
				c = (c + i) % m;
				r = (c + r) % m;
			}
			// For Compute16 on {1,2}: m=255, sums go c=1,r=1 then c=3,r=4, giving 3+4*256=1027.
			return c + r * (m + 1);
		}

		public ushort Compute16(byte[] data)
		{
			return (ushort)Compute(data, 16);
		}

		public uint  Compute32(byte[] data)
		{
			return (uint)Compute(data, 32);
		}

		public ulong Compute64(byte[] data)
		{
			return (ulong)Compute(data, 64);
		}
	}
}
