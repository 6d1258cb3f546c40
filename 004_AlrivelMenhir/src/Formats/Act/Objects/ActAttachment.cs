/*
 * Metadata for a history attachment: names, extension, type, an int byte size alongside a
 * fileSizeDisplay string, an optional last-modified time and a personal flag.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-Attachment: {displayName}")]
    public class ActAttachment
    {
        public string displayName { get; set; }
        public string fileExtension { get; set; }
        public string fileName { get; set; }
        public int fileSize { get; set; }
        public string fileSizeDisplay { get; set; }
        public string fileType { get; set; }
        public DateTime? lastModified { get; set; }
        public bool personal { get; set; }
    }
}
