using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using Alrivel.Menhir.Net;
using Xunit;

namespace Menhir.Tests
{
    public class NetRpcTests
    {
        public class Calculator
        {
            public int Add(int a, int b) { return a + b; }

            public string Greet(string name) { return "Hello " + name; }
        }

        private static TcpExecutionServer StartServer(IPAddress address, int port, out Thread thread)
        {
            var server = new TcpExecutionServer(address, port);
            server.AddChannel("calc", new Calculator());
            thread = new Thread(server.Start) { IsBackground = true };
            thread.Start();
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    using (new TcpClient(address.Equals(IPAddress.Any) ? "127.0.0.1" : address.ToString(), port))
                        break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            return server;
        }

        [Fact]
        public void ClientCallsAChannelMethodPlainAndSecure()
        {
            int port = NetTests.FreePort();
            Thread thread;
            var server = StartServer(IPAddress.Loopback, port, out thread);
            try
            {
                var plain = new TcpExecutionClient(IPAddress.Loopback, port, false, false);
                Assert.Equal(5, plain.Call<int>("calc", "Add", new ParameterDefinition(2, typeof(int)), new ParameterDefinition(3, typeof(int))));

                var secure = new TcpExecutionClient(IPAddress.Loopback, port, true, true);
                Assert.NotNull(secure.CryptKey);
                Assert.Equal("Hello Anna", secure.Call<string>("calc", "Greet", new ParameterDefinition("Anna", typeof(string))));
                Assert.Contains("could not be found", Assert.Throws<Exception>(() => secure.Call<int>("calc", "Subtract")).Message);

                var sameSession = new TcpExecutionClient(IPAddress.Loopback, port, false, false) { SessionId = secure.SessionId };
                Assert.Equal(ObjectServerErrorCode.SessionKeyIssued, Assert.Throws<ObjectServerException>(() => sameSession.EnableSecureCommunication()).Error);
            }
            finally
            {
                server.Stop();
            }
            Assert.True(thread.Join(5000), "Stop must end Start");
        }

        [Fact]
        public void RecordHeaderSplitOverTwoSegmentsIsReadWhole()
        {
            int port = NetTests.FreePort();
            Thread thread;
            var server = StartServer(IPAddress.Loopback, port, out thread);
            try
            {
                var envelop = new ObjectContentEnvelop { SessionId = "split" };
                envelop.Set(ObjectServerCallRequest.Create("calc", "Add", new ParameterDefinition(2, typeof(int)), new ParameterDefinition(3, typeof(int))));
                byte[] body = ObjectContentEnvelop.Serialize(envelop, TcpExecutionServer.ObjectEncoding, ObjectContentEnvelop.Format.Xml);
                byte[] header = SocketRecordDescriptor.CreateRaw(body.Length).Get();
                using (var client = new TcpClient("127.0.0.1", port) { NoDelay = true, ReceiveTimeout = 5000 })
                {
                    var stream = client.GetStream();
                    stream.Write(header, 0, 3);
                    Thread.Sleep(200);
                    stream.Write(header.Skip(3).Concat(body).ToArray(), 0, header.Length - 3 + body.Length);

                    byte[] answer = new SocketPacket(client.Client).Receive();
                    var response = (ObjectServerResponse)ObjectContentEnvelop.Deserialize(answer, TcpExecutionServer.ObjectEncoding, ObjectContentEnvelop.Format.Xml).Get();
                    Assert.Equal(5, response.Return);
                }
            }
            finally
            {
                server.Stop();
            }
            thread.Join(5000);
        }

        [Fact]
        public void AddressOutsideTheWhiteListIsRefused()
        {
            // A client on the loopback is always let in, so the call comes from this machine's
            // own network address.
            IPAddress own = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .First(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
            int port = NetTests.FreePort();
            Thread thread;
            var server = StartServer(own, port, out thread);
            try
            {
                var client = new TcpExecutionClient(own, port, false, false);
                Assert.Equal(5, client.Call<int>("calc", "Add", new ParameterDefinition(2, typeof(int)), new ParameterDefinition(3, typeof(int))));

                byte[] neighbour = own.GetAddressBytes();
                neighbour[3] ^= 1;
                server.WhiteListIpRanges = new[] { new IPAddressRange(new IPAddress(neighbour), new IPAddress(neighbour)) };
                Assert.ThrowsAny<Exception>(() => client.Call<int>("calc", "Add", new ParameterDefinition(2, typeof(int)), new ParameterDefinition(3, typeof(int))));

                server.WhiteListIpRanges = new[] { new IPAddressRange(own, own) };
                Assert.Equal(5, client.Call<int>("calc", "Add", new ParameterDefinition(2, typeof(int)), new ParameterDefinition(3, typeof(int))));
            }
            finally
            {
                server.Stop();
            }
            thread.Join(5000);
        }
    }
}
