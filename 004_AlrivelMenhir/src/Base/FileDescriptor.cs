using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Alrivel.Menhir.Base
{

    /// <summary>
    /// https://docs.microsoft.com/de-de/openspecs/windows_protocols/ms-shllink/473e6cb9-aa34-44d5-af5d-3907daa07549
    /// </summary>
    public class FileDescriptor
    {
        /// <summary>
        /// FILETIME values count 100-nanosecond ticks from this date, which matches DateTime tick
        /// units, so AddTicks converts them directly.
        /// </summary>
        private readonly DateTime startOfWinEpoch = new DateTime(1601, 1, 1);

        [Flags]
        public enum FlagTypes : uint
        {
            None = 0x00000000,
            //CLSID is present.
            ClsId = 0x00000001,

            //Size and point are present.
            SizePoint = 0x00000002,

            //Attributes are present.
            Attributes = 0x00000004,

            //CreateTime is present.
            CreateTime = 0x00000008,

            //AccessTime is present.
            AccessTime = 0x00000010,

            //WritesTime is present.
            WritesTime = 0x00000020,

            //FileSize is present.
            FileSize = 0x00000040,

            //Any requested progress UI SHOULD be displayed while the move operation is in progress, if this bit is set.
            ProgressUI = 0x00004000,

            //The move operation SHOULD<27> create a shell link to the source file at the source location if it
            //cannot move the source file, if this bit is set.
            LinkUI = 0x00008000,

            //The FileNameLength and FileName fields are in Unicode format, if this bit is set.
            Unicode = 0x80000000,
        }

        private const int MaxPath = 260;
        private const int AsciiCharLength = 1;
        private const int UnicodeCharLength = 2;

        public FlagTypes Flags { get; private set; }
        public Guid ClassId { get; private set; }
        public SizeTank<int> Size { get; private set; }
        public PointTank<int> Point { get; private set; }
        public FileAttributes FileAttributes { get; private set; }
        public DateTime CreationTime { get; private set; }
        public DateTime LastAccessTime { get; private set; }
        public DateTime LastWriteTime { get; private set; }
        public long FileSize { get; private set; }
        public string FileName { get; private set; }

        /// <summary>
        /// Reads one fixed-layout record; the field order matches the on-stream layout and must not
        /// be changed. All fields are read whether or not Flags marks them present, so the reader
        /// always advances by a full record.
        /// </summary>
        public FileDescriptor(BinaryReader reader, bool isWideChar)
        {
            Flags = (FlagTypes)reader.ReadUInt32();
            ClassId = new Guid(reader.ReadBytes(16));
            Size = new SizeTank<int>(reader.ReadInt32(), reader.ReadInt32());
            Point = new PointTank<int>(reader.ReadInt32(), reader.ReadInt32());
            FileAttributes = (FileAttributes)reader.ReadUInt32();
            CreationTime = startOfWinEpoch.AddTicks(reader.ReadInt64());
            LastAccessTime = startOfWinEpoch.AddTicks(reader.ReadInt64());
            LastWriteTime = startOfWinEpoch.AddTicks(reader.ReadInt64());
            FileSize = ((long)reader.ReadUInt32() << 32) | reader.ReadUInt32();

            // The name field always occupies MaxPath characters, so it is read last and consumed
            // in full even when the name is shorter.
            FileName = GetFileName(reader, isWideChar);
        }

        /// <summary>
        /// Reads the full 260-character slot (520 bytes when wide) and cuts at the first
        /// terminator; a name filling the slot is returned without one.
        /// </summary>
        private static string GetFileName(BinaryReader reader, bool isWideChar)
        {
            int lengthOfChar = isWideChar ? UnicodeCharLength : AsciiCharLength;
            Encoding encodingFlavour = isWideChar ? Encoding.Unicode : Encoding.ASCII;

            byte[] data = reader.ReadBytes(MaxPath * lengthOfChar);
            int pos = 0;

            while (pos < data.Length)
            {
                // A zero is treated as the terminator when the following byte is also zero or the
                // buffer ends. In ASCII mode this looks one character ahead, so a single zero
                // followed by text is not taken as the end.
                if (data[pos] == 0 && (pos + 1 >= data.Length || data[pos + 1] == 0)) break;
                pos += lengthOfChar;
            }

            return encodingFlavour.GetString(data, 0, pos);
        }

        /// <summary>
        /// Lazily yields count records; nothing is read until enumeration, and a null stream yields
        /// nothing. The reader is not disposed, so the stream stays open for the caller.
        /// </summary>
        public static IEnumerable<FileDescriptor> Read(Stream fileDescriptorStream, bool isWideChar)
        {
            if (fileDescriptorStream == null) yield break;
            BinaryReader reader = new BinaryReader(fileDescriptorStream);

            // A leading 32-bit count precedes the records; a stream shorter than count records
            // throws EndOfStreamException during enumeration.
            uint count = reader.ReadUInt32();
            while (count-- > 0) yield return new FileDescriptor(reader, isWideChar);
        }
    }
}
