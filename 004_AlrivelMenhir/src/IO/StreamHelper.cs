using System;
using System.IO;
using System.Linq;

namespace Alrivel.Menhir.IO {
    public static class StreamHelper {
        public static MemoryStream Clone(Stream source) {
            MemoryStream stream = new MemoryStream();
            CopyTo(source, stream);
            return stream;
        }

        public static void CopyTo(Stream source, Stream target) {
            // Works only on seekable streams. It rewinds the source before copying, then rewinds
            // both so the caller can read from the start.
            source.Position = 0;

            int read;
            byte[] buffer = new byte[1024];
            while ((read = source.Read(buffer, 0, buffer.Length)) != 0) {
                target.Write(buffer, 0, read);
            }

            source.Position = 0;
            target.Position = 0;
        }

        #region ReadUntilNullTerminated

        /// <summary>
        /// Read Name field in the little-endian, null-terminated ANSI or Unicode character set from the stream.
        /// </summary>
        /// <remarks>
        /// https://msdn.microsoft.com/en-us/library/dd871310.aspx
        /// Specifies the pathname of an alternate form of the link target specified in the LinkInfo structure.
        /// If the LinkInfoHeaderSize field in the LinkInfo structure is less than 0x00000024, the absence of this field 
        /// must be determined from the LinkInfoHeaderSize field, as described in section 2.3.
        /// </remarks>
        public static string ReadUntilNullTerminated(this BinaryReader stream) {
            String returnVal = String.Empty;

            char readChar;
            // Each ReadChar uses the reader's encoding, so the same bytes decode differently
            // depending on the encoding chosen. Hitting end of stream before a zero character
            // throws EndOfStreamException.
            while ((readChar = stream.ReadChar()) != 0) {
                returnVal += readChar;
            }

            return returnVal;
        }

        #endregion

    }
}
