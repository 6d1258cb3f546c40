/*
 * Runs a blocking TCP accept loop that serves one received message per connection and closes the
 * connection once that message has been handled. Each accepted socket is checked against the black
 * and white IP ranges, wrapped in a SocketPacket and registered in a shared list. The message is
 * then read as an XML envelope. Call requests run a named method on a registered channel object
 * through reflection. Key requests hand out a per-session key encrypted with the client's RSA
 * public key, and any other request goes to the overridable HandleEnvelope. A minute timer closes
 * connections whose interaction timeout has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Security;

namespace Alrivel.Menhir.Net
{
    public class TcpExecutionServer
    {
        #region Fields

        /// <summary>
        /// Passed straight to Socket.Listen as the pending-connection backlog.
        /// </summary>
        public const int MaxBacklog = Int32.MaxValue;
        public static readonly Encoding KeyRequestEncoding = Encoding.UTF8;
        public static readonly Encoding ObjectEncoding = Encoding.UTF8;
        private Socket _listenerSocket;
        private volatile bool _listening;
        private readonly string _serverCryptKey;
        private const int CleanupTimerInterval = 60 * 1000;
        private System.Threading.Timer _cleanupTimer;
        private volatile bool _cleanupTimerRunning;
        /// <summary>
        /// Shared by the accept callbacks, the cleanup timer and Stop, so it is wrapped as
        /// synchronized, and loops over it iterate a ToArray snapshot.
        /// </summary>
        private ArrayList _currentSocketPackets = ArrayList.Synchronized(new ArrayList());
        public const ObjectContentEnvelop.Format ObjectFormat = ObjectContentEnvelop.Format.Xml;
        /// <summary>
        /// Start waits on this between accepts. The accept callback sets it as soon as EndAccept
        /// returns, so the next BeginAccept is issued while the current connection is still being
        /// served on the callback thread.
        /// </summary>
        public ManualResetEvent _allDone = new ManualResetEvent(false);
        /// <summary>
        /// Maps each channel name to the object whose public methods remote call requests may
        /// invoke.
        /// </summary>
        private readonly Dictionary<string, object> _channelExecutionObjects = new Dictionary<string, object>();   
        /// <summary>
        /// Session ids that have already been given a key; each id is admitted once per server
        /// instance.
        /// </summary>
        private readonly HashSet<string> _keyedSessionIds = new HashSet<string>();

        #endregion

        #region Ctor

        public TcpExecutionServer(int port, string serverCryptKey = null)
            : this(IPAddress.Any, port, serverCryptKey)
        {
        }


        public TcpExecutionServer(IPAddress address, int port, string serverCryptKey = null)
        {
            Address = address;
            Port = port;
            _serverCryptKey = serverCryptKey;
            // Without a supplied secret a random hyphenless GUID is used, so keys derived by
            // CreateCryptKey then differ on every run of the process.
            if (String.IsNullOrEmpty(_serverCryptKey))
            {
                _serverCryptKey = GuidHelper.ToHyphenLess(Guid.NewGuid());
            }
        }

        /// <summary>
        /// Blocks the calling thread until Stop clears _listening and sets _allDone, and throws
        /// before binding anything if no channel was added.
        /// </summary>
        public void Start()
        {
            if (_channelExecutionObjects.Count == 0)
            {
                throw new Exception("ChannelExecutionObjects are not set.");
            }
            _cleanupTimer = new Timer(CleanupCallback, null, CleanupTimerInterval, CleanupTimerInterval);
            _listenerSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _listenerSocket.Bind(new IPEndPoint(Address, Port));
            _listenerSocket.Listen(MaxBacklog);
            _listening = true;
            while (_listening)
            {
                _allDone.Reset();
                _listenerSocket.BeginAccept(OnClientAcceptAsyncCallback, null);
                _allDone.WaitOne();
            }
        }

        /// <summary>
        /// Closes every tracked connection and the listener, and sets _allDone so that a Start
        /// blocked in WaitOne can see _listening is false and return.
        /// </summary>
        public void Stop()
        {
            _listening = false;
            try
            {
                TraceLog.Verbose("Tcp server: Shutdown all haning connections");
                foreach (object packetObject in _currentSocketPackets.ToArray())
                {
                    var packet = packetObject as SocketPacket;
                    if (packet != null)
                    {
                        packet.ShutdownAndClose();
                    }
                }
                _currentSocketPackets.Clear();
            }
            catch(Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
            if (_listenerSocket != null)
            {
                TraceLog.Verbose("Tcp server: Close listening socket");
                _listenerSocket.Close();
                _listenerSocket = null;
            }
            // Lets a running Start leave its accept loop.
            _allDone.Set();
        }

        /// <summary>
        /// Fires every 60 seconds after Start. Entries with no packet or socket are dropped from
        /// the list. Timed-out packets are removed and closed, except under the debugger, where
        /// they are only logged so that breakpoints do not drop clients.
        /// </summary>
        private void CleanupCallback(object state)
        {
            try
            {
                // A run that starts while the flag is set returns at once.
                if (_cleanupTimerRunning)
                {
                    return;
                }
                _cleanupTimerRunning = true;
                TraceLog.Debug("Tcp server: Running socket cleanup");
                foreach (object packetObject in _currentSocketPackets.ToArray())
                {
                    var packet = packetObject as SocketPacket;
                    if (packet == null || packet.Socket == null)
                    {
                        _currentSocketPackets.Remove(packetObject);
                        continue;
                    }
                    if (packet.TimeoutExceeded)
                    {
                        TraceLog.Warning(string.Concat("Tcp server: Timeout exceeded -> Closing client connection from ", packet.RemoteEndPoint));
                        if (!Debugging.IsDebuggerMode)
                        {
                            _currentSocketPackets.Remove(packetObject);
                            packet.ShutdownAndClose();
                        }
                    }
                }
            }
             catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
            finally
            {
                _cleanupTimerRunning = false;
            }
        }

        #endregion

        #region Channel

        public void AddChannel(string channelName, object channelObject)
        {
            _channelExecutionObjects[channelName] = channelObject;
        }

        public T GetChannel<T>(string channelName)
        {
            return (T)_channelExecutionObjects[channelName];
        }

        public void RemoveChannel(string channelName)
        {
            _channelExecutionObjects.Remove(channelName);
        }

        #endregion

        #region Cryptography

        /// <summary>
        /// Derives a session key as the MD5 of the client id followed by the server secret, so the
        /// same session id always yields the same key for one server instance.
        /// </summary>
        public string CreateCryptKey(string clientId)
        {
            return Hasher.Md5.Calculate(clientId + _serverCryptKey);
        }

        #endregion

        #region Properties

        public IPAddress Address { get; private set; }

        public int Port { get; private set; }

        /// <summary>
        /// When set, it overrides the timeout of every newly accepted packet; when null, each
        /// packet keeps its own default.
        /// </summary>
        public double? MaxInteractionTimout { get; set; }

        public IPAddressRange[] WhiteListIpRanges { get; set; }

        public IPAddressRange[] BlackListIpRanges { get; set; }

        #endregion

        #region Connection

        private bool IsRemoteEndPointAllowed(IPEndPoint endPoint)
        {
            if (endPoint == null)
            {
                return false;
            }

            if (BlackListIpRanges?.Length > 0)
            {
                // 1. handle blacklist
                foreach (var ipRange in BlackListIpRanges)
                {
                    if (ipRange.IsInRange(endPoint.Address))
                    {
                        return false;
                    }
                }
            }
            if (WhiteListIpRanges?.Length > 0)
            {
                // 2. handle whitelist
                // 2.1 allow localhost
                if (IPAddress.IsLoopback(endPoint.Address))
                {
                    return true;
                }
                foreach (var ipRange in WhiteListIpRanges)
                {
                    if (ipRange.IsInRange(endPoint.Address))
                    {
                        return true;
                    }
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs one connection from accept to close: whatever happens in between, the finally block
        /// removes the packet and shuts it down, or closes the bare socket if no packet was made.
        /// </summary>
        private void OnClientAcceptAsyncCallback(IAsyncResult asyn)
        {
            if (!_listening)
            {
                return;
            }

            SocketPacket packet = null;
            Socket acceptedSocket = null;
            try
            {
                acceptedSocket = _listenerSocket.EndAccept(asyn);
                if (_listening)
                {
                    // Set before serving the client so Start can accept the next connection
                    // concurrently.
                    _allDone.Set();
                }
                if(!this.IsRemoteEndPointAllowed(acceptedSocket.RemoteEndPoint as IPEndPoint))
                {
                    TraceLog.Warning("Tcp server: Declined client connection from " + acceptedSocket.RemoteEndPoint);
                    // Returning still reaches the finally block, which shuts down and closes the
                    // refused socket.
                    return;
                }
                TraceLog.Debug("Tcp server: Accepted client connection from " + acceptedSocket.RemoteEndPoint);
                packet = new SocketPacket(acceptedSocket);
                if (MaxInteractionTimout != null)
                {
                    packet.MaxInteractionTimout = MaxInteractionTimout.Value;
                }
                if (_listening)
                {
                    _currentSocketPackets.Add(packet);
                    HandleSocketPackage(packet);
                }
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
                // A null socket means EndAccept itself failed, so _allDone was never set; setting
                // it here keeps Start from waiting forever.
                if (acceptedSocket == null)
                {
                    _allDone.Set();
                }
            }
            finally
            {
                if (packet != null)
                {
                    try
                    {
                        _currentSocketPackets.Remove(packet);
                        packet.ShutdownAndClose();
                    }
                    catch (Exception ex)
                    {
                        TraceLog.Error("Finally remove/shutdown package connection.");
                        TraceLog.IgnoreException(ex);
                    }
                }
                else if (acceptedSocket != null)
                {
                    try
                    {
                        acceptedSocket.Shutdown(SocketShutdown.Both);
                        acceptedSocket.Close();
                    }
                    catch (Exception ex)
                    {
                        TraceLog.Error("Finally remove/shutdown package connection.");
                        TraceLog.IgnoreException(ex);
                    }
                }
            }
        }

        #endregion

        #region Receive/Send
 
        /// <summary>
        /// Reads a single message from the packet; a null read ends handling with no reply.
        /// </summary>
        protected virtual void HandleSocketPackage(SocketPacket packet)
        {
            var requestData = packet.Receive();
            if (requestData == null)
            {
                return;
            }
            ObjectContentEnvelop requestEnvelop = null;
            string requestCryptKey = null;
            object request;
            try
            {
                requestEnvelop =
                    ObjectContentEnvelop.Deserialize(requestData, ObjectEncoding, ObjectContentEnvelop.Format.Xml);
                // Encrypted envelopes are opened with the key derived from their session id, the
                // same key CreateCryptKey handed out on the key request.
                requestCryptKey = requestEnvelop.IsEncrypted ? CreateCryptKey(requestEnvelop.SessionId) : null;
                request = requestEnvelop.Get(requestCryptKey);
            }
            catch (CryptographicException)
            {
                // A decrypt failure is answered with an unencrypted BadDecrypt response in the
                // same session and then rethrown, so the accept callback logs it and closes the
                // connection.
                var response = new ObjectServerResponse();
                response.Return = ObjectServerErrorCode.BadDecrypt;
                var envelop = requestEnvelop.CreateSessionEnvelop();
                envelop.Set(response, false, null);
                var envelopData = ObjectContentEnvelop.Serialize(envelop, ObjectEncoding, ObjectContentEnvelop.Format.Xml);
                packet.Send(envelopData);
                throw;
            }

            if (request is ObjectServerCallRequest)
            {
                var serverRequest = (ObjectServerCallRequest)request;
                var response = new ObjectServerResponse();
                response.RequestId = serverRequest.Id;
                byte[] responseData;
                try
                {
                    TraceLog.Debug(string.Concat("Tcp server: Calling ", serverRequest.Method, " of channel ", serverRequest.Channel, " by ", packet.RemoteEndPoint));
                    
                    object channelObject;
                    if (!_channelExecutionObjects.TryGetValue(serverRequest.Channel, out channelObject)
                        || channelObject == null)
                    {
                        throw new Exception("Object of channel '" + serverRequest.Channel + "' does not exist.");
                    }
                    // Overloads are resolved by exact name and the parameter types the request
                    // carries, so a request whose types do not match a public method gets the
                    // not-found error.
                    var methodInfo = channelObject.GetType().GetMethod(serverRequest.Method, serverRequest.GetParameterTypes());
                    if (methodInfo == null)
                    {
                        throw new Exception("Method '" + serverRequest.Method + "' could not be found on object type '" + channelObject.GetType().Name + "'.");
                    }
                    response.Return = methodInfo.Invoke(channelObject, serverRequest.GetParameterValues());

                }
                catch (TargetInvocationException ex)
                {
                    // Reflection wraps exceptions thrown by the invoked method, so the inner
                    // exception is sent back when present, giving the client the method's own
                    // exception.
                    response.Exception = ex;
                    if (ex.InnerException != null)
                    {
                        response.Exception = ex.InnerException;
                    }
                    else
                    {
                        TraceLog.IgnoreException(ex);
                    }
                }
                catch (Exception ex)
                {
                    TraceLog.IgnoreException(ex);
                    response.Exception = ex;
                }
                var responseEnvelop = requestEnvelop.CreateSessionEnvelop();
                // The reply mirrors the request: compressed if the request was, and encrypted with
                // the request's key, or left plain when the request was not encrypted.
                responseEnvelop.Set(response, requestEnvelop.IsCompressed, requestCryptKey);
                responseData =
                    ObjectContentEnvelop.Serialize(responseEnvelop, ObjectEncoding, ObjectContentEnvelop.Format.Xml);
                packet.Send(responseData);

            }
            else if (request is ObjectServerKeyRequest)
            {
                // this is provisioning of a session key
                var serverRequest = (ObjectServerKeyRequest)request;
                var serverResponse = serverRequest.CreateResponse();
                bool isNewSession;
                lock (_keyedSessionIds)
                {
                    // HashSet.Add returns false for an id already present, which decides whether
                    // this is the first key request for the session; the lock keeps concurrent
                    // connections from both seeing a new id.
                    isNewSession = _keyedSessionIds.Add(requestEnvelop.SessionId);
                }
                if (isNewSession)
                {
                    var responseCryptKeyBytes = KeyRequestEncoding.GetBytes(CreateCryptKey(requestEnvelop.SessionId));
                    // The derived key is encoded as UTF-8 bytes and RSA-encrypted with the public
                    // key the client sent, so only the holder of the matching private key can read
                    // it.
                    serverResponse.Return = new RSACrypter { PublicKeyXml = serverRequest.PublicKey }.Encrypt(responseCryptKeyBytes);
                }
                else
                {
                    // A session's key is handed out once, to the client that opened the session.
                    serverResponse.Return = ObjectServerErrorCode.SessionKeyIssued;
                }
                var envelop = requestEnvelop.CreateSessionEnvelop();
                // Key responses are never compressed or encrypted with a session key, since the
                // client does not have one yet.
                envelop.Set(serverResponse, false, null);                
                var envelopData = ObjectContentEnvelop.Serialize(envelop, ObjectEncoding, ObjectContentEnvelop.Format.Xml);
                packet.Send(envelopData);
            }
            else
            {
                // calls the up to date overridden 'HandleEnvelope' method in a derive class
                this.HandleEnvelope(request, packet);
            }
        }

        /// <summary>
        /// Receives every decoded request that is neither a call nor a key request; the base
        /// version does nothing, so no reply is sent and the connection is then closed.
        /// </summary>
        protected virtual void HandleEnvelope(object envelop, SocketPacket packet)
        {
        }

        #endregion        
    }
}
