namespace Alrivel.Jade.Pebbles.Object
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The stream wrapper.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    internal class StreamWrapper : IStream
    {
        /// <summary>
        /// The inner.
        /// </summary>
        private Stream _inner;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamWrapper"/> class.
        /// </summary>
        /// <param name="inner">The inner.</param>
        public StreamWrapper(Stream inner)
        {
            // The wrapper never closes or disposes the inner stream. The caller keeps ownership of
            // it.
            this._inner = inner;
        }

        /// <summary>
        /// Retrieves a new stream object that references the same bytes as the original stream, but with an independent seek pointer.
        /// </summary>
        /// <param name="ppstm">A reference to the new IStream object.</param>
        public void Clone(out IStream ppstm)
        {
            // Only Read, Write, Seek and Stat use the inner stream. The other members throw, and
            // COM callers get this as a failure HRESULT.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Ensures that any changes made to a stream object that is open in transacted mode are reflected in the parent storage.
        /// </summary>
        /// <param name="grfCommitFlags">Controls how the changes for the stream object are committed.</param>
        public void Commit(int grfCommitFlags)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Copies a specified number of bytes from the current seek pointer in the stream to the current seek pointer in another stream.
        /// </summary>
        /// <param name="pstm">A reference to the destination stream.</param>
        /// <param name="cb">The number of bytes to copy from the source stream.</param>
        /// <param name="pcbRead">On successful return, contains the actual number of bytes read from the source.</param>
        /// <param name="pcbWritten">On successful return, contains the actual number of bytes written to the destination.</param>
        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Restricts access to a specified range of bytes in the stream.
        /// </summary>
        /// <param name="libOffset">The byte offset for the beginning of the range.</param>
        /// <param name="cb">The length of the range to restrict, in bytes.</param>
        /// <param name="dwLockType">The requested restrictions on accessing the range.</param>
        public void LockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads a specified number of bytes from the stream object into memory starting at the current seek pointer.
        /// </summary>
        /// <param name="pv">A pointer to the buffer into which the stream is read.</param>
        /// <param name="cb">The number of bytes of data to read from the stream object.</param>
        /// <param name="pcbRead">A pointer to a ULONG variable that receives the actual number of bytes read from the stream object.</param>
        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            // Data is always read into the start of pv. Stream.Read may return fewer than cb
            // bytes, and it returns 0 at the end of the stream. The real count is what gets
            // reported.
            long num = this._inner.Read(pv, 0, cb);
            // The count pointer is optional. A zero pointer means the caller does not want the
            // count.
            if (pcbRead != IntPtr.Zero)
            {
                Marshal.WriteInt32(pcbRead, (int)num);
            }
        }

        /// <summary>
        /// Discards all changes that have been made to a transacted stream since the last IStream::Commit call.
        /// </summary>
        public void Revert()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Changes the seek pointer to a new location relative to the beginning of the stream, the end of the stream, or the current seek pointer.
        /// </summary>
        /// <param name="dlibMove">The displacement to be added to the location indicated by the dwOrigin parameter.</param>
        /// <param name="dwOrigin">The origin for the displacement specified in dlibMove.</param>
        /// <param name="plibNewPosition">A pointer to the location where this method writes the value of the new seek pointer from the beginning of the stream.</param>
        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            // This cast works because STREAM_SEEK_SET, CUR and END (0, 1, 2) have the same values
            // as SeekOrigin Begin, Current and End.
            long num = this._inner.Seek(dlibMove, (System.IO.SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero)
            {
                // The new position is a 64-bit value counted from the start of the stream, so it
                // is written as Int64.
                Marshal.WriteInt64(plibNewPosition, num);
            }
        }

        /// <summary>
        /// Changes the size of the stream object.
        /// </summary>
        /// <param name="libNewSize">The new size of the stream as a number of bytes.</param>
        public void SetSize(long libNewSize)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Retrieves the STATSTG structure for this stream.
        /// </summary>
        /// <param name="pstatstg">A pointer to a STATSTG structure where this method places information about this stream.</param>
        /// <param name="grfStatFlag">Specifies that this method does not return some of the fields in the STATSTG structure, thus saving a little memory allocation operation.</param>
        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {
            // grfStatFlag is ignored, so the name is always filled in. Streams that are not
            // FileStreams get an empty name. Length throws on streams that cannot seek.
            pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG
                           {
                               cbSize = this._inner.Length,
                               type = 2,
                               pwcsName = this._inner is FileStream stream ? stream.Name : string.Empty
                           };
        }

        /// <summary>
        /// Removes the access restriction on a range of bytes previously restricted with LockRegion.
        /// </summary>
        /// <param name="libOffset">The byte offset for the beginning of the range.</param>
        /// <param name="cb">The length, in bytes, of the range to restrict.</param>
        /// <param name="dwLockType">The access restrictions previously placed on the range.</param>
        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes a specified number of bytes into the stream object starting at the current seek pointer.
        /// </summary>
        /// <param name="pv">A pointer to the buffer containing the data to be written to the stream.</param>
        /// <param name="cb">The number of bytes of data to attempt to write into the stream.</param>
        /// <param name="pcbWritten">A pointer to a ULONG variable that receives the actual number of bytes written into the stream.</param>
        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            this._inner.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero)
            {
                // Stream.Write either writes all cb bytes or throws, so cb is reported as the
                // number written.
                Marshal.WriteInt32(pcbWritten, cb);
            }
        }
    }
}
