using System.Net.Sockets;
using System.Text;
using Alrivel.Menhir.Log;
using Xunit;

namespace Menhir.Tests
{
    public class SocketTraceListenerTests
    {
        [Fact]
        public void TraceLogLineReachesAConnectedClient()
        {
            int port = NetTests.FreePort();
            SocketTraceListener.Start(port);
            try
            {
                Assert.True(SocketTraceListener.Running);
                using (var client = new TcpClient("127.0.0.1", port))
                {
                    // The listener takes the client on its own thread, and other tests trace too:
                    // trace until the line comes.
                    var received = new StringBuilder();
                    var buffer = new byte[4096];
                    for (int i = 0; i < 50 && !received.ToString().Contains("Warning: Disk almost full"); i++)
                    {
                        TraceLog.Warning("Disk almost full");
                        if (client.Client.Poll(100000, SelectMode.SelectRead))
                            received.Append(Encoding.UTF8.GetString(buffer, 0, client.GetStream().Read(buffer, 0, buffer.Length)));
                    }
                    Assert.Contains("Warning: Disk almost full" + System.Environment.NewLine, received.ToString());
                }
            }
            finally
            {
                SocketTraceListener.Stop();
            }
            Assert.False(SocketTraceListener.Running);
        }
    }
}
