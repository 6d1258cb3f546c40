/*
 * Wraps one connected socket and moves whole messages over it, each being a six-byte
 * SocketRecordDescriptor header with the payload length followed by that many bytes. Receive reads
 * and validates the header, then loops until exactly the announced length has arrived; Send writes
 * a header and then the data. Each read and write step refreshes _lastCall, which TimeoutExceeded
 * measures against MaxInteractionTimout. The version of the last received header is reused when
 * sending. After ShutdownAndClose the socket is null, so Receive returns null and Send returns
 * without sending.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Linq;
using Alrivel.Menhir.Utils;
using Alrivel.Menhir.Log;

namespace Alrivel.Menhir.Net
{
    public class SocketPacket
    {
        #region Fields

        /// <summary>
        /// 2 MiB (2,097,152 bytes), the most a single Socket.Receive call asks for.
        /// </summary>
        public const int DefaultDataBufferLength = 1024 * 1024 * 2;

        /// <summary>
        /// 8 MiB (8,388,608 bytes), the default limit on bytes accumulated for one message.
        /// </summary>
        public const int DefaultMaxMemoryThreshold = 1024 * 1024 * 8;

        /// <summary>
        /// 180,000 milliseconds, that is three minutes.
        /// </summary>
        public const double DefaultMaxInteractionTimout = 180 * 1000;

        public const int LowDataReceiveWarningThreshold = 512;

        public const int LowDataWarningCounter = 5;

        public long MaxMemoryThreshold { get; set; } = DefaultMaxMemoryThreshold;
        
        public double MaxInteractionTimout { get; set; } = DefaultMaxInteractionTimout;

        /// <summary>
        /// Cached in the constructor so log lines can still name the peer after the socket has been
        /// closed and set to null. It is null when the socket was not connected.
        /// </summary>
        public readonly string _remoteEndPoint;

        public DateTime _lastCall = DateTime.Now;

        /// <summary>
        /// Starts at the current version and is overwritten by each received header, so a reply is
        /// framed with the version the peer used.
        /// </summary>
        public byte _recordVersion = SocketRecordDescriptor.CurrentVersion;

        #endregion

        #region Ctor

        public SocketPacket(Socket socket)
        {
            Socket = socket;
            _remoteEndPoint = Socket.Connected ? this.Socket.RemoteEndPoint.ToString() : null;
        }

        #endregion

        #region Properties

        public Socket Socket { get; private set; }

        public bool TimeoutExceeded
        {
            get
            {
                return ((DateTime.Now - _lastCall).TotalMilliseconds > this.MaxInteractionTimout);
            }
        }

        public string RemoteEndPoint
        {
            get
            {
                return _remoteEndPoint;
            }
        }

        #endregion

        #region Connection

        public void ShutdownAndClose()
        {
            if (this.Socket != null)
            {
                try
                {
                    TraceLog.Debug(string.Concat("Tcp server: Shutdown client connection from '", this.RemoteEndPoint, "'"));
                    // Shutdown failures, for example when the peer has already disconnected, are
                    // logged and ignored so that Close still runs.
                    this.Socket?.Shutdown(SocketShutdown.Both);
                }
                catch (Exception ex)
                {
                    TraceLog.IgnoreException(ex);
                }
                this.Socket?.Close();
                TraceLog.Debug(string.Concat("Tcp server: Closed client connection from '", this.RemoteEndPoint, "'"));
            }
            // Clearing the socket makes a repeated call harmless and turns later Receive and Send
            // calls into no-ops.
            this.Socket = null;
        }

        #endregion

        #region Receive/Send

        public byte[] Receive()
        {
            if (this.Socket == null)
            {
                return null;
            }
            var result = new List<byte>();
            var buffer = new byte[DefaultDataBufferLength];
            var record = new SocketRecordDescriptor();
            record.Receive(Socket);
            if (!record.IsValid())
            {
                throw new Exception($"Tcp server: Received invalid record from '{Socket.RemoteEndPoint}' -> {record.ToDisplay()}");
            }
            _recordVersion = record.Version;

            long totalReceived = 0;
            // Each read asks for at most the buffer size and never more than is still missing, so
            // bytes belonging to a following message are not consumed.
            int bytesReceived = Socket.Receive(buffer, 0, (int)Math.Min(buffer.Length, record.Length - totalReceived), SocketFlags.None);
            result.AddRange(buffer.Take(bytesReceived));
            totalReceived += bytesReceived;
            _lastCall = DateTime.Now;

            ulong receivedLessThanThresholdCounter = 0;
            while (totalReceived < record.Length)
            {
                bytesReceived = Socket.Receive(buffer, 0, (int)Math.Min(buffer.Length, record.Length - totalReceived), SocketFlags.None);
                if (bytesReceived == 0)
                {
                    throw new Exception($"Tcp server: Received zero bytes form '{Socket.RemoteEndPoint}'. This conflics the record -> {record.ToDisplay()}");
                }
                // The counter only increments on a short read, because && skips the increment
                // otherwise. Larger reads do not reset it, so the warning fires on the 5th, 10th
                // and later short reads of this message.
                if (bytesReceived < LowDataReceiveWarningThreshold
                    && ((++receivedLessThanThresholdCounter) % LowDataWarningCounter) == 0ul)
                {
                    TraceLog.Warning($"Tcp server: Received low data count form '{Socket.RemoteEndPoint}' for {receivedLessThanThresholdCounter} times in series.");
                }
                result.AddRange(buffer.Take(bytesReceived));
                totalReceived += bytesReceived;
                _lastCall = DateTime.Now;
                // Checked after the chunk is added. With Length 10,000,000 and full reads, the
                // total is 8,388,608 after four reads, which is not above the limit. The fifth
                // read of 1,611,392 bytes reaches 10,000,000 and throws.
                if (totalReceived > MaxMemoryThreshold)
                {
                    throw new Exception($"Maximal memory of '{MaxMemoryThreshold}' for this socket packet has exceeded.");
                }
            }

            if (record.Length != totalReceived)
            {
                throw new Exception($"Tcp server: Received {totalReceived} bytes form '{Socket.RemoteEndPoint}'. This conflics the record -> {record.ToDisplay()}");
            }

            return result.ToArray();
        }

        public void Send(byte[] data)
        {
            // Empty data sends nothing, not even a header, so no zero-length record is written,
            // which the receiver's IsValid would reject.
            if (this.Socket == null || data.Length == 0)
            {
                return;
            }

            var record = SocketRecordDescriptor.CreateRaw(data.Length, this._recordVersion);
            record.Send(this.Socket);
            _lastCall = DateTime.Now;

            this.Socket.Send(data);
            _lastCall = DateTime.Now;
        }
        
        #endregion
    }
}
