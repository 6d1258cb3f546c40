/*
 * Detects a file's text encoding in one of two ways. The first lets a StreamReader sniff a byte
 * order mark. The second compares the first four bytes with known marks and falls back to a given
 * or default encoding.
 */
using System.IO;
using System.Text;

namespace Alrivel.Menhir.IO
{
	public static class EncodingDetector
	{
		public static Encoding GetEncodingByDotNet(string file)
		{
			using (FileStream stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				return GetEncodingByDotNet(stream);
			}
		}
		public static Encoding GetEncodingByDotNet(Stream stream)
		{
			// The stream stays open: callers go on reading it.
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true, 1024, true))
			{
				// Peek forces the reader to fill its buffer and detect a byte order mark. Without
				// a mark, CurrentEncoding stays UTF-8, and the stream's position has moved past
				// the buffered bytes.
				reader.Peek();
				return reader.CurrentEncoding;
			}
		}
		public static Encoding GetEncoding(string file, Encoding fallback = null)
		{
			byte[] bom = new byte[4];
			using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				// For files shorter than four bytes, the unread slots stay zero, so no mark
				// matches and the fallback is returned.
				stream.Read(bom, 0, 4);
			}

			if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76)
			{
				return Encoding.UTF7;
			}
			if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf)
			{
				return Encoding.UTF8;
			}
			if (bom[0] == 0xff && bom[1] == 0xfe)
			{
				return Encoding.Unicode;
			}
			if (bom[0] == 0xfe && bom[1] == 0xff)
			{
				return Encoding.BigEndianUnicode;
			}
			if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff)
			{
				return Encoding.UTF32;
			}
			// A null fallback means Encoding.Default is used.
			return fallback ?? Encoding.Default;
		}
	}
}
