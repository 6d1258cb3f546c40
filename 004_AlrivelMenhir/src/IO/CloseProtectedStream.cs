using System.IO;

namespace Alrivel.Menhir.IO
{
    /// <summary>
    /// Stream class that prevents from closing.
    /// クローズされないように対処しているストリームクラスです。
    /// </summary>
    public class CloseProtectedStream : Stream
    {
        // Fields

        private Stream _source;


        // Constructor

        /// <summary>
        /// Initialize a new instance of the CloseProtectedStream class.
        /// CloseProtectedStreamエラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="source">Source of stream.<br />ストリームのソース。</param>
        public CloseProtectedStream(Stream source)
        {
            // The wrapper never closes or disposes the source. The caller keeps ownership and must
            // close it.
            _source = source;
        }


        // Public properties

        /// <summary>
        /// Gets a value indicating whether the current stream supports reading.
        /// カレント ストリームで読み取りがサポートされているかどうかを示す値を取得します。
        /// </summary>
        public override bool CanRead
        {
            // After Close or Dispose the source reference is null, so this and every other member
            // throws NullReferenceException.
            get { return _source.CanRead; }
        }

        /// <summary>
        /// Gets a value indicating whether the current stream supports seeking.
        /// カレント ストリームでシークがサポートされているかどうかを示す値を取得します。
        /// </summary>
        public override bool CanSeek
        {
            get { return _source.CanSeek; }
        }

        /// <summary>
        /// Gets a value indicating whether the current stream supports writing.
        /// カレント ストリームで書き込みがサポートされているかどうかを示す値を取得します。
        /// </summary>
        public override bool CanWrite
        {
            get { return _source.CanWrite; }
        }

        /// <summary>
        /// Gets the length in bytes of the stream.
        /// ストリームのバイト数で長さを取得します。
        /// </summary>
        public override long Length
        {
            get { return _source.Length; }
        }

        /// <summary>
        /// Gets or sets the position within the current stream.
        /// カレント ストリームの位置を取得または設定します。
        /// </summary>
        public override long Position
        {
            get
            {
                return _source.Position;
            }
            set
            {
                // Position is the source's own position, so moving it through the wrapper also
                // moves it for the source.
                _source.Position = value;
            }
        }


        // Public methods

        /// <summary>
        /// Writes all buffered data to the underlying device.
        /// すべてのバッファーのデータを基になるデバイスに書き出します。
        /// </summary>
        public override void Flush()
        {
            // The wrapper has no buffer of its own; Flush passes pending data straight to the
            // source.
            _source.Flush();
        }

        /// <summary>
        /// Reads a sequence of bytes and advances the position within the stream by
        /// the number of bytes read.
        /// byte のシーケンスを読み取り、読み取られたバイト数だけストリーム内の
        /// 位置を進めます。
        /// </summary>
        /// <param name="buffer">Bytes.<br />読み込んだバイト。</param>
        /// <param name="offset">Offset position.<br />開始位置。</param>
        /// <param name="count">Number to read.<br />読み込む数。</param>
        /// <returns>Actual number read.<br />実際に読み込まれた数。</returns>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // Reads go straight to the source with no buffering or counting.
            return _source.Read(buffer, offset, count);
        }

        /// <summary>
        /// Sets the position within the current stream.
        /// カレント ストリーム内の位置を設定します。
        /// </summary>
        /// <param name="offset">A byte offset relative to the origin parameter.<br />origin パラメータを基準にしたバイト単位の位置。</param>
        /// <param name="origin">A value of type SeekOrigin indicating the reference point used to obtain the new position.<br />新しい位置を求めるための基準点として使用する方法を示す SeekOrigin 型の値。</param>
        /// <returns>The new position within the current stream.<br />カレント ストリーム内の新しい位置。</returns>
        public override long Seek(long offset, SeekOrigin origin)
        {
            return _source.Seek(offset, origin);
        }

        /// <summary>
        /// Sets the length of the current stream.
        /// カレント ストリームの長さを設定します。
        /// </summary>
        /// <param name="value">The desired length of the current stream in bytes.<br />バイト単位のカレント ストリームの必要な長さ。</param>
        public override void SetLength(long value)
        {
            _source.SetLength(value);
        }

        /// <summary>
        /// Writes a sequence of bytes to the current stream and advances the current
        /// position within this stream by the number of bytes written.
        /// byte のシーケンスをカレント ストリームに書き込み、カレント ストリー
        /// ム内の位置を書き込まれたバイト数だけ進めます。
        /// </summary>
        /// <param name="buffer">An array of bytes.<br />byte の配列。</param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.<br />バイトのコピーをカレント ストリームに開始する、バッファー内の0から始まるバイトオフセット。</param>
        /// <param name="count">The number of bytes to be written to the current stream.<br />カレント ストリームに書き込む byte 数。</param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            // Writes go straight to the source with no buffering or counting.
            _source.Write(buffer, offset, count);
        }

        /// <summary>
        /// Closes the current stream and releases any resources (such as sockets and
        /// file handles) associated with the current stream.
        /// カレント ストリームを閉じ、カレント ストリームに関連づけたすべてのリソー
        /// ス (ソケットやファイル ハンドルなど) を解放します。
        /// </summary>
        public override void Close()
        {
            // The reference is cleared before base.Close, which calls Dispose(true). That way
            // nothing in the close path can reach the source.
            _source = null;
            base.Close();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the Stream and optionally releases
        /// the managed resources.
        /// Stream で使用されているアンマネージ リソースを解放し、オプションでマ
        /// ネージ リソースも解放します。
        /// </summary>
        /// <param name="disposing">You want to release both managed and unmanaged resources by this.<br />アンマネージ・リソースとマネージ・リソースを両方解放するにはこれを指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Overridden so that disposing the wrapper drops the reference without closing the
            // source. A StreamReader or StreamWriter built on the wrapper can then be disposed
            // while the source stays open.
            _source = null;
            base.Dispose(disposing);
        }
    }
}
