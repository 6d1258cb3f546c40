using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Alrivel.Jade.Pebbles.Object;
using Xunit;

namespace Alrivel.Jade.Pebbles.Tests
{
    public class FeedbackTests
    {
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// The values are Base64, URL-encoded as a form server reads them.
        /// </summary>
        private static string Decode(string body, string name)
        {
            Dictionary<string, string> fields = body.Split('&').ToDictionary(x => x.Substring(0, x.IndexOf('=')), x => x.Substring(x.IndexOf('=') + 1));
            return Encoding.UTF8.GetString(Convert.FromBase64String(WebUtility.UrlDecode(fields[name])));
        }

        [Fact]
        public void SenderPostsTheEnteredFeedbackAndData()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/feedback/";
            using (var listener = new HttpListener())
            using (var form = new Form())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                Task<string> received = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream))
                        body = reader.ReadToEnd();
                    byte[] answer = Encoding.UTF8.GetBytes("OK");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                    return context.Request.HttpMethod + " " + body;
                });

                var sender = new FeedbackSender { Data = "build 7" };
                form.Controls.Add(sender);
                form.Show();
                sender.Controls.Find("subjectBox", true)[0].Text = "Idea";
                sender.Controls.Find("mailBox", true)[0].Text = "me@example.test";
                sender.Controls.Find("messageBox", true)[0].Text = "Add a dark theme >> ä.";

                sender.SendByHttpPost(url);

                Assert.True(received.Wait(10000));
                Assert.StartsWith("POST ", received.Result);
                string posted = received.Result.Substring(5);
                Assert.Equal("Idea", Decode(posted, "subject"));
                Assert.Equal("me@example.test", Decode(posted, "mail"));
                Assert.Equal("Add a dark theme >> ä.", Decode(posted, "message"));
                Assert.Equal("build 7", Decode(posted, "data"));

                sender.Controls.Find("subjectBox", true)[0].Text = "";
                sender.Controls.Find("messageBox", true)[0].Text = "";
                Assert.ThrowsAny<Exception>(() => sender.SendByHttpPost(url));
            }
        }
    }
}
