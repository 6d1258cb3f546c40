/*
 * Client that invokes methods on a remote object server, opening one TCP connection per request. A
 * request is wrapped in an ObjectContentEnvelop together with the client's session id, compression
 * flag and CryptKey, then serialized to XML and sent as one framed SocketPacket message. The reply
 * is read, deserialized and unwrapped, and server error codes and remote exceptions are rethrown
 * locally. With secure communication on, the constructor first runs an RSA key exchange that fills
 * CryptKey, which later envelopes then use.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using Alrivel.Menhir.Security;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.Net
{
    public class TcpExecutionClient
    {
        #region Fields
        
        private readonly IPEndPoint _endpoint;

        #endregion

        #region Ctor

        public TcpExecutionClient(IPAddress address, int port, bool useCompression, bool secureCommunication)
        {
            Address = address;
            Port = port;
            UseCompression = useCompression;
            // The endpoint must exist before EnableSecureCommunication, which connects to it.
            // MaxInteractionTimout is still null at that point, so a key exchange started here
            // uses the packet's default three-minute timeout.
            _endpoint = new IPEndPoint(Address, Port);
            if (secureCommunication)
            {
                this.EnableSecureCommunication();
            }
        }

        #endregion

        #region Properties

        public IPAddress Address { get; private set; }

        public int Port { get; private set; }

        /// <summary>
        /// A random hyphenless id per client instance, attached to every envelope this client
        /// builds.
        /// </summary>
        public string SessionId { get; set; } = GuidHelper.ToHyphenLess(Guid.NewGuid());

        public bool UseCompression { get; private set; }

        public string CryptKey { get; private set; }

        public double? MaxInteractionTimout { get; set; }

        #endregion

        #region Security

        public void EnableSecureCommunication()
        {
            // Runs only while no key is held, so after a successful exchange later calls do
            // nothing.
            if (CryptKey == null)
            {
                var rsa = new RSACrypter();
                var keyRequest = new ObjectServerKeyRequest();
                // Only the public key is sent; the server's reply comes back as bytes that
                // rsa.Decrypt turns into the key text.
                keyRequest.PublicKey = rsa.PublicKeyXml;

                var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(_endpoint);
                var packet = new SocketPacket(socket);
                if (this.MaxInteractionTimout != null)
                {
                    packet.MaxInteractionTimout = this.MaxInteractionTimout.Value;
                }
                try
                {
                    // CryptKey is still null here, so the key request is wrapped and its reply
                    // unwrapped without that key.
                    var response = this.RequestResponse(packet, keyRequest);
                    var responseCryptKeyBytes = (byte[])response.Return;
                    responseCryptKeyBytes = rsa.Decrypt(responseCryptKeyBytes);
                    this.CryptKey = TcpExecutionServer.KeyRequestEncoding.GetString(responseCryptKeyBytes);
                }
                finally
                {
                    packet.ShutdownAndClose();
                }
            }      
        }

        #endregion

        #region Call     

        #region Method

        /// <summary>
        /// Return is cast straight to T. Unboxing a null Return to a value type throws
        /// NullReferenceException, and a mismatched type throws InvalidCastException.
        /// </summary>
        public T Call<T>(string channelName, string methodName, params ParameterDefinition[] parameters)
        {
            Assertor.CheckArgumentEmpty("channelName", channelName);
            Assertor.CheckArgumentEmpty("methodName", methodName);
            var request = ObjectServerCallRequest.Create(channelName, methodName, parameters);
            var response = this.Call(request);
            if (response == null)
            {
                throw new Exception("Server did not respond properly.");
            }
            return (T)response.Return;
        }

        /// <summary>
        /// A fresh connection is opened for each request, and finally closes it whether or not the
        /// exchange throws.
        /// </summary>
        public ObjectServerResponse Call(ObjectServerCallRequest request)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect(_endpoint);
            if (socket == null || !socket.Connected)
            {
                throw new Exception("Client is not connected.");
            }
            var packet = new SocketPacket(socket);
            if (this.MaxInteractionTimout != null)
            {
                packet.MaxInteractionTimout = this.MaxInteractionTimout.Value;
            }
            ObjectServerResponse response = null;
            try
            {
                response = RequestResponse(packet, request);
            }
            finally
            {
                packet.ShutdownAndClose();
            }
            return response;
        }

        #endregion

        #region Receive/Send

        private ObjectServerResponse RequestResponse(SocketPacket packet, ObjectServerRequest request)
        {
            var requestEnvelop = CreateEnvelop(request);
            var requestData = SerializeEnvelopToData(requestEnvelop);
            SendEnvelopData(packet, requestData);
            var responseData = ReceiveData(packet);
            // An empty reply is reported as EmptyResponseOrTimeout, the same code ReceiveData uses
            // when the packet's socket is already closed.
            if (responseData.Length == 0)
            {
                throw new ObjectServerException(ObjectServerErrorCode.EmptyResponseOrTimeout);
            }
            var response = DeserializeDataToResponse(responseData);
            return response;
        }
        
        private ObjectServerResponse DeserializeDataToResponse(byte[] responseData)
        {
            var envelop = DeserializeDataToEnvelop(responseData);
            var response = (ObjectServerResponse)(envelop.Get(this.CryptKey));
            // Error codes are checked before Exception, so a response carrying both surfaces as an
            // ObjectServerException.
            if (response.Return is ObjectServerErrorCode)
            {
                throw new ObjectServerException((ObjectServerErrorCode)response.Return);
            }
            if (response.Exception != null)
            {
                throw response.Exception;
            }
            return response;
        }

        private static ObjectContentEnvelop DeserializeDataToEnvelop(byte[] responseData)
        {
            return ObjectContentEnvelop.Deserialize(responseData, TcpExecutionServer.ObjectEncoding, ObjectContentEnvelop.Format.Xml);
        }

        private static byte[] ReceiveData(SocketPacket packet)
        {
            var responseData = packet.Receive();
            if (responseData == null)
            {
                throw new ObjectServerException(ObjectServerErrorCode.EmptyResponseOrTimeout);
            }
            return responseData;
        }

        private static void SendEnvelopData(SocketPacket packet, byte[] requestData)
        {
            packet.Send(requestData);
        }

        private static byte[] SerializeEnvelopToData(ObjectContentEnvelop requestEnvelop)
        {
            return ObjectContentEnvelop.Serialize(requestEnvelop, TcpExecutionServer.ObjectEncoding, ObjectContentEnvelop.Format.Xml);
        }

        private ObjectContentEnvelop CreateEnvelop(ObjectServerRequest request)
        {
            var envelop = new ObjectContentEnvelop
            {
                SessionId = this.SessionId
            };

            // The reply is opened with the same CryptKey in DeserializeDataToResponse.
            envelop.Set(request, this.UseCompression, this.CryptKey);
            return envelop;
        }

        #endregion

        #endregion
    }
}
