using System;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace Alrivel.Mailino
{
    /// <summary>
    /// Sends one plain mail over SMTP (MailKit). The console (006) and the window (007)
    /// program build this one file. A user name brings credentials when the server offers AUTH.
    /// SSL is TLS from the first byte on port 465 (SMTPS) and STARTTLS on any other port;
    /// without SSL the mail goes as plain SMTP. A null timeout keeps the client's default.
    /// </summary>
    public class Mailer
    {
        private readonly string _host;
        private readonly int _port;
        private readonly string _user;
        private readonly string _password;
        private readonly bool _useSsl;
        private readonly int? _timeout;

        public Mailer(string host, int port, string user, string password, bool useSsl, int? timeout)
        {
            _host = host;
            _port = port;
            _user = user;
            _password = password;
            _useSsl = useSsl;
            _timeout = timeout;
        }

        public void Send(string from, string to, string subject, string body)
        {
            // MimeKit takes an address without a domain by default; such an address is refused here.
            ParserOptions options = new ParserOptions { AllowAddressesWithoutDomain = false };
            MimeMessage message = new MimeMessage();
            message.From.Add(MailboxAddress.Parse(options, from));
            message.To.AddRange(InternetAddressList.Parse(options, to));
            message.Subject = subject;
            message.Body = new TextPart("plain") { Text = body };

            using (SmtpClient client = new SmtpClient())
            {
                if (_timeout.HasValue)
                    client.Timeout = _timeout.Value;
                client.Connect(_host, _port, !_useSsl ? SecureSocketOptions.None : _port == 465 ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTls);
                if (!String.IsNullOrEmpty(_user) && client.Capabilities.HasFlag(SmtpCapabilities.Authentication))
                    client.Authenticate(_user, _password);

                client.Send(message);
                client.Disconnect(true);
            }
        }
    }
}
