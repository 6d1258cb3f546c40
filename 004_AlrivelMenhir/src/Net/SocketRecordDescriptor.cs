/*
 * Describes the header sent before every socket message: one version byte, one type byte and a
 * four-byte int length, six bytes in all. Get and Set convert between the fields and those bytes,
 * and Send and Receive move them over a socket. Before a receiver relies on Length, IsValid
 * accepts only version 1, type 1 and a positive length.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using Alrivel.Menhir.Security;

namespace Alrivel.Menhir.Net
{
    [DebuggerDisplay("Rec of type '{Type}' with length {Length}")]
    public class SocketRecordDescriptor
    {
        #region Fields

        private const int HeaderLength = 2;
        /// <summary>
        /// 2 + 4 = 6 bytes, the full header size that Receive waits for.
        /// </summary>
        private const int StructureLength = HeaderLength + sizeof(int);

        public const byte MinSupportedType = 0x01;
        public const byte MaxSupportedType = 0x01;

        public const byte RawDataType = 0x01;

        public const byte MinSupportedVersion = 0x01;
        public const byte MaxSupportedVersion = 0x01;

        public const byte CurrentVersion = MaxSupportedVersion;

        private static FletcherChecksum _checksum = new FletcherChecksum();

        public byte Version;

        public byte Type;

        public int Length;

        #endregion

        #region Factory

        public static SocketRecordDescriptor CreateRaw(int length, byte version = CurrentVersion)
        {
            return new SocketRecordDescriptor
            {
                Version = version,
                Type = RawDataType,
                Length = length,
            };
        }

        #endregion

        #region Validation

        private static UInt16 CalcChecksum(byte version, byte type, int length)
        {
            return (UInt16)0;
        }

        #endregion

        #region Send/Receive

        public void Send(Socket socket)
        {
            var buffer = Get();
            var bytesSent = socket.Send(buffer, buffer.Length, SocketFlags.None);
            if (bytesSent == 0)
            {
                throw new Exception("Sent zero data");
            }
        }

        public void Receive(Socket socket)
        {
            var buffer = new byte[StructureLength];
            var totalReceived = 0;
            // TCP may deliver the header in pieces, so reading continues at the current offset
            // until all six bytes have arrived. Zero bytes means the peer closed the connection.
            while (totalReceived < buffer.Length)
            {
                var bytesReceived = socket.Receive(buffer, totalReceived, buffer.Length - totalReceived, SocketFlags.None);
                if (bytesReceived == 0)
                {
                    throw new Exception("Received zero data");
                }
                totalReceived += bytesReceived;
            }
            Set(buffer);
        }

        public byte[] Get()
        {
            // BitConverter writes Length in the machine's byte order, and Set reads it back from
            // offset 2 the same way.
            return new byte[] { Version, Type }.Concat(BitConverter.GetBytes(Length)).ToArray();
        }

        #endregion

        public void Set(byte[] value)
        {
            Version = value[0];
            Type = value[1];
            Length = BitConverter.ToInt32(value, 2);
        }

        public string ToDisplay()
        {
            return $"Socket-Record: Version={Version}, Type={Type}, Length={Length}";
        }
        
        /// <summary>
        /// Receivers call this before using Length. A zero or negative length fails, so an empty
        /// payload cannot be framed.
        /// </summary>
        public bool IsValid()
        {
            if (!((this.Version >= 1) && (this.Version <= 1)))
            {
                return false;
            }
            if (!((Type >= 1) && (Type <= 1)))
            {
                return false;
            }
            if (Length <= 0)
            {
                return false;
            }            
            return true;
        }
    }
}
