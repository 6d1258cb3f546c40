using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Alrivel.Menhir.Log;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// A TCP listener that takes any number of clients and raises OnRead for each piece of text
    /// one of them sends. The text is read as UTF-8 and stands in ReceivedText while the handlers
    /// run; handlers run one at a time.
    /// </summary>
    public class ServerSocket
    {
        public delegate void ConnectionDelegate(Socket socket);

        private const int BufferSize = 4096;

        private readonly IPEndPoint _endPoint;
        private readonly object _readLock = new object();
        private readonly List<Socket> _clients = new List<Socket>();
        private Socket _listener;
        private volatile bool _active;

        public ServerSocket(IPAddress address, int port)
        {
            _endPoint = new IPEndPoint(address, port);
        }

        /// <summary>
        /// Raised on a worker thread with the client's socket after text was received.
        /// </summary>
        public event ConnectionDelegate OnRead;

        /// <summary>
        /// The text received last.
        /// </summary>
        public string ReceivedText { get; private set; }

        /// <summary>
        /// Starts listening; returns at once.
        /// </summary>
        public void Active()
        {
            if (_active)
                return;
            _listener = new Socket(_endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            _listener.Bind(_endPoint);
            _listener.Listen(10);
            _active = true;
            new Thread(AcceptClients) { IsBackground = true, Name = "ServerSocket accept" }.Start(_listener);
        }

        /// <summary>
        /// Stops listening and closes every client connection.
        /// </summary>
        public void Deactive()
        {
            _active = false;
            _listener?.Close();
            _listener = null;
            lock (_clients)
            {
                foreach (Socket client in _clients)
                {
                    Close(client);
                }
                _clients.Clear();
            }
        }

        private void AcceptClients(object state)
        {
            var listener = (Socket)state;
            while (_active)
            {
                Socket client;
                try
                {
                    client = listener.Accept();
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
                {
                    break;
                }
                lock (_clients)
                {
                    _clients.Add(client);
                }
                new Thread(ReadClient) { IsBackground = true, Name = "ServerSocket read" }.Start(client);
            }
        }

        private void ReadClient(object state)
        {
            var client = (Socket)state;
            var buffer = new byte[BufferSize];
            var decoder = Encoding.UTF8.GetDecoder();
            var chars = new char[Encoding.UTF8.GetMaxCharCount(BufferSize)];
            try
            {
                int count;
                while (_active && (count = client.Receive(buffer)) > 0)
                {
                    int charCount = decoder.GetChars(buffer, 0, count, chars, 0);
                    if (charCount == 0)
                        continue;
                    lock (_readLock)
                    {
                        ReceivedText = new string(chars, 0, charCount);
                        OnRead?.Invoke(client);
                    }
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
            {
                TraceLog.Debug("ServerSocket: connection ended: " + ex.Message);
            }
            finally
            {
                lock (_clients)
                {
                    _clients.Remove(client);
                }
                Close(client);
            }
        }

        private static void Close(Socket socket)
        {
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
            {
            }
            socket.Close();
        }
    }
}
