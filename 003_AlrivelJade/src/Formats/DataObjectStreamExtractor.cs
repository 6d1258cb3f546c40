/*
 * Extracts the virtual files carried in a drag-and-drop or clipboard data object as pairs of a
 * file descriptor and an in-memory copy of the file's bytes. GetStreams reads the
 * FileGroupDescriptorW block through the WPF or Windows Forms data object given to the
 * constructor. For each descriptor index it asks the COM view of the same object for FileContents.
 * GetData accepts a stream or a storage medium, copies its bytes into a MemoryStream and releases
 * the COM objects. An HGLOBAL medium yields no stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

using Alrivel.Menhir.Base;
using Alrivel.Menhir.Native;

namespace Alrivel.Jade.Formats
{
    /// <summary>
    /// IDataObjectをパースし、
    /// 内包するストリーム群を記述子・ストリームのタプルの連続として戻すクラス
    /// </summary>
    public class DataObjectStreamExtractor
    {
        public const string FileContentsKeyWord = "FileContents";

        public const string FileGroupDescriptorKeyWord = "FileGroupDescriptorW";

        private const uint StgmReadWrite = 0x00000002;

        private const uint StgmShareExclusive = 0x00000010;

        private const uint StgmCreate = 0x00001000;

        private readonly System.Runtime.InteropServices.ComTypes.IDataObject _comDataObject;

        private readonly System.Windows.IDataObject _originDataObject;

        private readonly System.Windows.Forms.IDataObject _originWinFormsDataObject;

        /// <summary>
        /// The WPF object is kept for GetDataByOrigin and also cast to the COM interface for
        /// GetData. If the cast fails, the COM field stays null.
        /// </summary>
        public DataObjectStreamExtractor(System.Windows.IDataObject dataObject)
            : this(dataObject as System.Runtime.InteropServices.ComTypes.IDataObject)
        {
            _originDataObject = dataObject;
        }

        public DataObjectStreamExtractor(System.Windows.Forms.IDataObject dataObject)
            : this(dataObject as System.Runtime.InteropServices.ComTypes.IDataObject)
        {
            _originWinFormsDataObject = dataObject;
        }

        /// <summary>
        /// When built only from the COM interface, neither origin field is set, so GetStreams finds
        /// no descriptor and yields nothing.
        /// </summary>
        public DataObjectStreamExtractor(System.Runtime.InteropServices.ComTypes.IDataObject comDataObject)
        {
            _comDataObject = comDataObject;
        }

        /// <summary>
        /// Prefers the WPF object, then the Windows Forms one, and returns null if neither was
        /// given.
        /// </summary>
        private object GetDataByOrigin(string format)
        {
            if (_originDataObject != null)
            {
                return _originDataObject.GetData(format);
            }
            if (_originWinFormsDataObject != null)
            {
                return _originWinFormsDataObject.GetData(format);
            }
            return null;
        }

        /// <summary>
        /// Runs lazily as an iterator, so nothing is read from the data object until the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<Tuple<FileDescriptor, MemoryStream>> GetStreams()
        {
            var descriptorStream = this.GetDataByOrigin(FileGroupDescriptorKeyWord) as MemoryStream;
            if (descriptorStream == null)
            {
                yield break;
            }
            else
            {
                var fileDescriptors = FileDescriptor.Read(descriptorStream, true).ToList();

                if (fileDescriptors.Count > 0)
                {
                    for (var index = 0; index < fileDescriptors.Count; index++)
                    {
                        var fileDescriptor = fileDescriptors[index];
                        // The descriptor's position in the list is passed as the FORMATETC lindex,
                        // pairing descriptor n with the nth FileContents item. Items that come
                        // back null are skipped, so the output can be shorter than the descriptor
                        // list.
                        var stream = this.GetData(FileContentsKeyWord, index);
                        if (stream != null)
                        {
                            yield return new Tuple<FileDescriptor, MemoryStream>(fileDescriptor, stream);
                        }
                    }
                }
            }
        }

        private MemoryStream GetData(string format, int index)
        {
            // DataFormats maps the format name to its registered clipboard format id, which
            // FORMATETC stores as a short.
            var rawFormat = (ushort)DataFormats.GetFormat(format).Id;
            var tymed = TYMED.TYMED_HGLOBAL | TYMED.TYMED_ISTREAM | TYMED.TYMED_ISTORAGE;
            var ptd = new IntPtr(0);
            const DVASPECT dvAspect = DVASPECT.DVASPECT_CONTENT;

            // Asks for content in any of the three medium types. The medium actually returned is
            // known only from stgmedium.tymed afterwards.
            var formatetc = new FORMATETC { cfFormat = (short)rawFormat, dwAspect = dvAspect, lindex = index, ptd = ptd, tymed = tymed };
            var stgmedium = new STGMEDIUM();
            _comDataObject.GetData(ref formatetc, out stgmedium);

            switch (stgmedium.tymed)
            {
                case TYMED.TYMED_ISTREAM:
                    IStream comStream = null;
                    try
                    {
                        comStream = (IStream)Marshal.GetObjectForIUnknown(stgmedium.unionmember);
                        // GetObjectForIUnknown gives a runtime wrapper that holds its own
                        // reference. The raw reference from the medium is released here, and the
                        // wrapper is released in the finally.
                        Marshal.Release(stgmedium.unionmember);

                        var stg = new System.Runtime.InteropServices.ComTypes.STATSTG();
                        comStream.Stat(out stg, 0);

                        // Stat gives the stream size, and one Read fills a buffer of exactly that
                        // many bytes.
                        var streamBytes = new byte[stg.cbSize];
                        comStream.Read(streamBytes, streamBytes.Length, IntPtr.Zero);
                        return new MemoryStream(streamBytes);
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(comStream);
                    }

                // HGLOBAL content is not read, so GetStreams skips such entries.
                case TYMED.TYMED_HGLOBAL:
                    return null;

                case TYMED.TYMED_ISTORAGE:
                    Ole32Wrapper.IStorage streamStorage = null;
                    Ole32Wrapper.IStorage savedStorage = null;
                    Ole32Wrapper.ILockBytes lockBytes = null;
                    try
                    {
                        streamStorage = (Ole32Wrapper.IStorage)Marshal.GetObjectForIUnknown(stgmedium.unionmember);
                        Marshal.Release(stgmedium.unionmember);

                        lockBytes = Ole32Wrapper.CreateILockBytesOnHGlobal(IntPtr.Zero, true);
                        // Creates an empty compound file on memory-backed lock bytes. The create,
                        // read-write and exclusive-share flags combine to 0x1012.
                        savedStorage = Ole32Wrapper.StgCreateDocfileOnILockBytes(
                            lockBytes, StgmCreate | StgmReadWrite | StgmShareExclusive, 0);
                        // Copies the whole source storage into the new compound file. Flush and
                        // Commit then make its bytes available before the size is read from the
                        // lock bytes.
                        streamStorage.CopyTo(0, null, IntPtr.Zero, savedStorage);
                        lockBytes.Flush();
                        savedStorage.Commit(0);
                        var stg = new System.Runtime.InteropServices.ComTypes.STATSTG();
                        lockBytes.Stat(ref stg, 1);

                        var streamBytes = new byte[stg.cbSize];
                        // Reads the complete compound file image from offset 0 into a
                        // MemoryStream, so the caller gets the storage's serialized bytes rather
                        // than a single inner stream.
                        lockBytes.ReadAt(0, streamBytes, streamBytes.Length, null);
                        return new MemoryStream(streamBytes);
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(savedStorage);
                        Marshal.ReleaseComObject(lockBytes);
                        Marshal.ReleaseComObject(streamStorage);
                    }
            }

            // Reached for any medium type other than the three handled above, and gives null like
            // the HGLOBAL case.
            return null;
        }
    }
}
