using System;
using System.Net;
using System.Net.Mail;

namespace Alrivel.Mailino
{
    /// <summary>
    /// Sends one plain mail over SMTP (System.Net.Mail). The console (006) and the window (007)
    /// program build this one file. A user name brings credentials; SSL is the client's EnableSsl,
    /// i.e. STARTTLS on the given port (System.Net.Mail has no implicit TLS as on port 465).
    /// A null timeout keeps the client's default.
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
            using (SmtpClient client = new SmtpClient(_host, _port))
            {
                client.EnableSsl = _useSsl;
                if (!String.IsNullOrEmpty(_user))
                    client.Credentials = new NetworkCredential(_user, _password);
                if (_timeout.HasValue)
                    client.Timeout = _timeout.Value;

                client.Send(from, to, subject, body);
            }
        }
    }
}
