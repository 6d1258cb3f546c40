/*
 * Pairs a downloaded attachment body with its id, file name and length. Save copies the stream
 * into a file.
 */
using System.Diagnostics;
using System.IO;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-Attachment-Stream: {Id}")]
    public class ActAttachmentStream
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public Stream Content { get; set; }
        public long Length { get; set; }

        /// <summary>
        /// File.Create overwrites any existing file. Copying starts at the stream's current
        /// position and moves 1024-byte chunks until Read returns 0, so a second Save on an
        /// unrewound stream writes an empty file. Length is not consulted.
        /// </summary>
        public void Save(string filename)
        {
            using (var fileStream = File.Create(filename))
            {
                var buffer = new byte[1024];
                while (true)
                {
                    var bytesRead = this.Content.Read(buffer, 0, buffer.Length);
                    if (bytesRead <= 0)
                        break;
                    fileStream.Write(buffer, 0, bytesRead);
                }
            }
        }
    }
}
