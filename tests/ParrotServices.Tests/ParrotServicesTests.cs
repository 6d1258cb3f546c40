using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace ParrotServices.Tests
{
    public class ParrotServicesTests
    {
        [Fact]
        public void MockModeAnswersHelloTimeEchoAndDeliversTheTrace()
        {
            // Tokyo time: the "r" pattern must still give the GMT time it names.
            using (var parrot = new ParrotProcess(false, "Asia/Tokyo", "HelloServiceMessage", "Polly"))
            {
                Assert.Equal("Polly", ParrotProcess.Ask(parrot.HelloPort, wait: true));
                DateTime time = DateTime.ParseExact(ParrotProcess.Ask(parrot.TimePort), "r", CultureInfo.InvariantCulture);
                Assert.InRange(time, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
                Assert.Equal("say it again", ParrotProcess.Ask(parrot.EchoPort, "say it again"));

                string trace = parrot.ReadTrace("Sent 12 byte(s) back");
                Assert.Contains("Information: Alrivel:HelloService: Sent data 'Polly' to '127.0.0.1:", trace);
                Assert.Contains("Information: Alrivel:TimeService: Sent data '", trace);
                Assert.Contains("Information: Alrivel:EchoService: Received 12 byte(s) from '127.0.0.1:", trace);
            }
        }

        [Fact]
        public void ServiceModeUnderMonoServiceAnswers()
        {
            using (var parrot = new ParrotProcess(true, null))
            {
                Assert.Equal("Hello", ParrotProcess.Ask(parrot.HelloPort, wait: true));
            }
        }

        [Fact]
        public void HackProtectorSuspendsAListenerAfterTooManyQuickAnswersAndResumes()
        {
            using (var parrot = new ParrotProcess(false, null, "HackProtectionMaxAnswerCount", "2", "HackProtectionSuspendTime", "2"))
            {
                for (int i = 0; i < 3; i++)
                    Assert.Equal("Hello", ParrotProcess.Ask(parrot.HelloPort, wait: true));
                Thread.Sleep(300);
                var pause = Stopwatch.StartNew();
                Assert.ThrowsAny<SocketException>(() => ParrotProcess.Ask(parrot.HelloPort));
                // Only that listener pauses.
                Assert.NotEmpty(ParrotProcess.Ask(parrot.TimePort));

                Assert.Equal("Hello", ParrotProcess.Ask(parrot.HelloPort, wait: true));
                Assert.InRange(pause.Elapsed.TotalSeconds, 1, 10);
                Assert.Contains("Warning: Alrivel:HelloService: Suspended", parrot.ReadTrace("Re-Started listener"));
            }
        }

        [Fact]
        public void ClientsThatResetTheirConnectionLeaveTheServicesAnswering()
        {
            using (var parrot = new ParrotProcess(false, null))
            {
                Assert.Equal("Hello", ParrotProcess.Ask(parrot.HelloPort, wait: true));
                for (int i = 0; i < 3; i++)
                    foreach (int port in new[] { parrot.HelloPort, parrot.TimePort, parrot.EchoPort })
                        using (var client = new TcpClient())
                        {
                            client.Connect(IPAddress.Loopback, port);
                            // Closing with a zero linger time resets the connection.
                            client.LingerState = new LingerOption(true, 0);
                        }

                Assert.Equal("Hello", ParrotProcess.Ask(parrot.HelloPort));
                Assert.NotEmpty(ParrotProcess.Ask(parrot.TimePort));
                Assert.Equal("again", ParrotProcess.Ask(parrot.EchoPort, "again"));
                Assert.Contains("Warning: Ignored Exception because Alrivel:EchoService: Client connection failed",
                    parrot.ReadTrace("EchoService: Client connection failed"));
            }
        }
    }
}
