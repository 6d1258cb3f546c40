using System;
using System.IO;
using System.Text;
using Alrivel.Menhir.Net;
using Security.Tests.Shared;
using Xunit;

namespace Menhir.Tests
{
    public class NetMailTests
    {
        private const string MultipartMail =
            "From: \"Anna Muster\" <anna@example.test>\r\n" +
            "To: beat@example.test, chris@example.test\r\n" +
            "Subject: =?utf-8?B?R3LDvGV6aQ==?=\r\n" +
            "MIME-Version: 1.0\r\n" +
            "Content-Type: multipart/mixed;\r\n boundary=\"XYZ\"\r\n" +
            "\r\n" +
            "This is a multi-part message.\r\n" +
            "--XYZ\r\n" +
            "Content-Type: text/plain; charset=utf-8\r\n" +
            "Content-Transfer-Encoding: quoted-printable\r\n" +
            "\r\n" +
            "Gr=C3=BCezi mit=\r\n" +
            "einander\r\n" +
            "--XYZ\r\n" +
            "Content-Type: application/octet-stream; name=\"a.bin\"\r\n" +
            "Content-Transfer-Encoding: base64\r\n" +
            "\r\n" +
            "AAECAw==\r\n" +
            "--XYZ--\r\n";

        [Fact]
        public void MailMessageParsesMultipartWithQuotedPrintableAndBase64Parts()
        {
            var message = new Pop3MailMessage(new MemoryStream(Encoding.ASCII.GetBytes(MultipartMail)));

            Assert.Equal("Anna Muster", message.From.DisplayName);
            Assert.Equal(2, message.To.Count);
            Assert.Equal("Grüezi", message.Subject);
            Assert.Equal(ContentType.Multipart, message.ContentType);
            Assert.Equal(2, message.PayLoads.Count);

            Pop3MailPayLoad text = message.PayLoads[0];
            Assert.Equal(ContentSubType.Plain, text.ContentSubType);
            Assert.Equal("Grüezi miteinander", text.GetText().TrimEnd());

            Pop3MailPayLoad data = message.PayLoads[1];
            Assert.Equal("a.bin", data.ContentName);
            Assert.Equal(new byte[] { 0, 1, 2, 3 }, data.GetData());
        }

        [Fact]
        public void MailMessageDecodesQEncodedSubjectWithSpacesAndCharsets()
        {
            const string mail = "+OK 130 octets\r\nSubject: =?utf-8?Q?Offerte_f=C3=BCr?= =?iso-8859-1?Q?_Z=FCrich?=\r\n"
                + "Content-Type: text/plain; charset=iso-8859-1\r\nContent-Transfer-Encoding: quoted-printable\r\n\r\nZ=FCrich\r\n";
            var message = new Pop3MailMessage(new MemoryStream(Encoding.ASCII.GetBytes(mail)));

            Assert.Equal("Offerte für Zürich", message.Subject);
            Assert.Equal("Zürich", message.PayLoads[0].GetText().TrimEnd());
            Assert.Equal(130, message.Length);
        }

        [Fact]
        public void Pop3ClientListsTheMailsAndFailsOnAWrongPassword()
        {
            using (var server = new DovecotPop3Server(("anna", "secret", new[] { MultipartMail, "Subject: two\r\n\r\nsecond\r\n" })))
            {
                var client = new Pop3Client("127.0.0.1", server.Port, "anna", "secret");
                client.Connect();
                Assert.True(client.Connected);
                var messages = client.ListMessages();
                client.Disconnect();
                Assert.False(client.Connected);
                Assert.Equal(2, messages.Count);
                Assert.Contains((long)MultipartMail.Length, messages.Values);

                var intruder = new Pop3Client("127.0.0.1", server.Port, "anna", "wrong");
                var error = Assert.Throws<InvalidOperationException>(() => intruder.Connect());
                Assert.Contains("-ERR", error.Message);
                Assert.False(intruder.Connected);
            }
        }
    }
}
