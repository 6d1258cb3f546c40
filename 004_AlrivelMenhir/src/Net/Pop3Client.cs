using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// A small POP3 client (RFC 1939): logs in with USER/PASS, lists the mails of the box and
    /// logs out with QUIT. With UseSsl the connection is TLS from the start (POP3S, port 995).
    /// </summary>
    public class Pop3Client
    {
        private const string OkResponse = "+OK";

        private readonly string _server;
        private readonly int _port;
        private readonly string _user;
        private readonly string _password;
        private TcpClient _client;
        private StreamReader _reader;
        private Stream _stream;

        public Pop3Client(string server, int port, string user, string password)
        {
            _server = server;
            _port = port;
            _user = user;
            _password = password;
        }

        public bool UseSsl { get; set; }

        /// <summary>
        /// True between a successful Connect (login included) and Disconnect.
        /// </summary>
        public bool Connected { get; private set; }

        /// <summary>
        /// Connects and logs in. A refused login closes the connection and throws with the
        /// server's answer.
        /// </summary>
        public void Connect()
        {
            _client = new TcpClient();
            try
            {
                _client.Connect(_server, _port);
                _stream = _client.GetStream();
                if (UseSsl)
                {
                    var sslStream = new SslStream(_stream, false);
                    sslStream.AuthenticateAsClient(_server);
                    _stream = sslStream;
                }
                _reader = new StreamReader(_stream, Encoding.UTF8);
                ReadResponse();
                SendCommand("USER " + _user);
                SendCommand("PASS " + _password);
                Connected = true;
            }
            catch
            {
                Close();
                throw;
            }
        }

        /// <summary>
        /// The mails of the box: message number and size in octets, from LIST.
        /// </summary>
        public Dictionary<int, long> ListMessages()
        {
            if (!Connected)
                throw new InvalidOperationException("POP3 client is not connected.");

            SendCommand("LIST");
            var messages = new Dictionary<int, long>();
            string line;
            while ((line = _reader.ReadLine()) != null && line != ".")
            {
                string[] parts = line.Split(' ');
                messages[int.Parse(parts[0])] = long.Parse(parts[1]);
            }
            return messages;
        }

        /// <summary>
        /// Logs out with QUIT and closes the connection.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (Connected)
                    SendCommand("QUIT");
            }
            finally
            {
                Close();
            }
        }

        private void Close()
        {
            Connected = false;
            _reader?.Dispose();
            _stream?.Dispose();
            _client?.Close();
            _reader = null;
            _stream = null;
            _client = null;
        }

        private void SendCommand(string command)
        {
            byte[] data = Encoding.UTF8.GetBytes(command + "\r\n");
            _stream.Write(data, 0, data.Length);
            _stream.Flush();
            ReadResponse();
        }

        private void ReadResponse()
        {
            string response = _reader.ReadLine();
            if (response == null)
                throw new IOException("POP3 server closed the connection.");
            if (!response.StartsWith(OkResponse, StringComparison.Ordinal))
                throw new InvalidOperationException("POP3 server: " + response);
        }
    }
}
