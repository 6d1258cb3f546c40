using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Alrivel.Menhir.Net;
using Xunit;

namespace Menhir.Tests
{
    public class NetTests
    {
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void ServerSocketRaisesOnReadWithTheSentText()
        {
            int port = FreePort();
            var server = new ServerSocket(IPAddress.Loopback, port);
            string received = null;
            var done = new ManualResetEventSlim();
            server.OnRead += socket => { received = server.ReceivedText; done.Set(); };
            server.Active();
            try
            {
                using (var client = new TcpClient("127.0.0.1", port))
                {
                    byte[] data = Encoding.UTF8.GetBytes("Grüezi Port");
                    client.GetStream().Write(data, 0, data.Length);
                    Assert.True(done.Wait(5000));
                }
                Assert.Equal("Grüezi Port", received);
            }
            finally
            {
                server.Deactive();
            }
        }

        [Fact]
        public void FeedReaderReadsRssAndAtomFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "menhir-feed-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string rssFile = Path.Combine(folder, "news.rss");
                File.WriteAllText(rssFile, "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>News</title>"
                    + "<link>http://example.test/</link><item><title>First</title><link>http://example.test/1</link></item>"
                    + "<item><title>Second</title></item></channel></rss>");
                string atomFile = Path.Combine(folder, "news.atom");
                File.WriteAllText(atomFile, "<?xml version=\"1.0\"?><feed xmlns=\"http://www.w3.org/2005/Atom\"><id>urn:feed</id>"
                    + "<author><name>Anna</name></author><entry><id>urn:e1</id><title>Tom &amp;#233; Jerry</title>"
                    + "<link href=\"http://example.test/e1\"/><summary>Short</summary></entry>"
                    + "<entry><title>Caf&amp;#xE9; - Tom &amp; Jerry; fun</title></entry></feed>");

                var rss = Assert.IsType<RssFeedReader>(FeedReader.Create(rssFile));
                rss.ReadFeed();
                Assert.Equal(2.0f, rss.Version);
                Assert.Equal("News", rss.Channels[0].Title);
                Assert.Equal(new[] { "First", "Second" }, rss.Channels[0].Items.ConvertAll(i => i.Title));
                Assert.Equal(2, rss.ToDataTable().Rows.Count);

                var atom = Assert.IsType<AtomFeedReader>(FeedReader.Create(atomFile));
                atom.ReadFeed();
                Assert.Equal("urn:feed", atom.Id);
                Assert.Equal("Anna", atom.Author.Name);
                Assert.Equal("Tom é Jerry", atom.Entries[0].Title);
                Assert.Equal("http://example.test/e1", atom.Entries[0].Link);
                Assert.Equal("Café - Tom & Jerry; fun", atom.Entries[1].Title);
                Assert.Equal("Short", atom.ToDataTable().Rows[0]["EntrySummary"]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SpamProcessorLearnsGoodAndBadTextsAndClassifiesANewOne()
        {
            string folder = Path.Combine(Path.GetTempPath(), "menhir-spam-" + Guid.NewGuid().ToString("N"));
            var content = new DetectionConfiguration { UseContentFilter = true };
            try
            {
                var processor = new SpamProcessor(folder);
                processor.Load(CancellationToken.None);
                processor.FeedGoodContent("Meeting agenda for the project review tomorrow morning");
                processor.FeedGoodContent("Please find the project report and the meeting minutes attached");
                processor.FeedBadContent("Cheap pills, buy now and win money fast!");
                processor.FeedBadContent("Win money now with a cheap casino bonus");

                Assert.Equal(SpamKind.Spam, processor.Detect("Buy cheap pills and win money", content).Kind);
                Assert.Equal(SpamKind.Unknown, processor.Detect("The project meeting is tomorrow", content).Kind);

                // the samples were kept in the base folder
                var reloaded = new SpamProcessor(folder);
                reloaded.Load(CancellationToken.None);
                Assert.Equal(SpamKind.Spam, reloaded.Detect("Buy cheap pills and win money", content).Kind);

                // a reset forgets patterns as well as samples
                var patterns = new DetectionConfiguration { UsePatternFilter = true, UseContentFilter = true };
                reloaded.BadPatterns.Add("*casino*");
                reloaded.BadPatterns.Add("buy*now");
                reloaded.BadPatterns.Add("*5$");
                reloaded.Save(CancellationToken.None);
                Assert.Equal("Pattern: *casino*", reloaded.Detect("Visit the casino today", patterns).Reason);
                Assert.Equal("Pattern: buy*now", reloaded.Detect("buy cheap pills now", patterns).Reason);
                Assert.Equal("Pattern: *5$", reloaded.Detect("only 5$", patterns).Reason);
                reloaded.Reset();
                Assert.Equal(SpamKind.Unknown, reloaded.Detect("Visit the casino today", patterns).Kind);
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void JsonEnvelopOfAListRoundTrips()
        {
            var envelop = new ObjectContentEnvelop { SessionId = "s1" };
            envelop.Set(new List<string> { "one", "two" });

            byte[] json = ObjectContentEnvelop.Serialize(envelop, Encoding.UTF8, ObjectContentEnvelop.Format.Json);
            var read = ObjectContentEnvelop.Deserialize(json, Encoding.UTF8, ObjectContentEnvelop.Format.Json);

            Assert.Equal("s1", read.SessionId);
            Assert.Equal(new List<string> { "one", "two" }, read.Get());
        }
    }
}
