/*
 * Entry point of a console mail sender. Main prepares the console and runs the licence check, and
 * only after it passes does it create a Program and call Start. Start takes server, credentials
 * and message fields from the command line or by prompting, then sends one mail. Any exception,
 * including a failed licence, is caught in Main and written to the console.
 */
using System;
using System.Linq;
using Alrivel.Menhir.Utils;
using Alrivel.Menhir.Base;
using System.ComponentModel;
using Alrivel.Mailino.Properties;

namespace Alrivel.Mailino
{
    [LicenseProvider(typeof(AlrivelLicenseProvider))]
    public partial class Program
    {
        internal static AlrivelLicense CurrentLicense = null;
        private CommandLineParameter _cmdline = new CommandLineParameter();

        private static void Main(string[] args)
        {
            try
            {
                ConsoleConfigurator.Initialize();
                ConsoleConfigurator.WriteHeader();
                // Upgrade copies user settings stored by a previous install, so an agreement
                // accepted there is found before the licence check reads it.
                if (!Settings.Default.AgreementAccepted)
                    Settings.Default.Upgrade();

                if (CheckLicence())
                {
                    Program u = new Program();
                    u.Start();
                }
                else
                {
                    throw new System.Exception(Resources.LicenceFailed);
                }
            }
            catch (Exception ex)
            {
                ConsoleConfigurator.WriteExeption(ex);
            }
        }

        public void Start()
        {
            string host = ConsoleConfigurator.GetOrAskParameter("server", "Server", _cmdline);
            string user = ConsoleConfigurator.GetOrAskParameter("user", "User", _cmdline);
            string password = ConsoleConfigurator.GetOrAskParameter("password", "Password", _cmdline);

            string from = ConsoleConfigurator.GetOrAskParameter("from", "From", _cmdline);
            string to = ConsoleConfigurator.GetOrAskParameter("to", "To", _cmdline);
            string subject = ConsoleConfigurator.GetOrAskParameter("subject", "Subject", _cmdline);
            string body = ConsoleConfigurator.GetOrAskParameter("body", "Message", _cmdline);
            bool useSSL = _cmdline.HasFlag("usessl");
            // Port defaults to 25 unless a port value is given; timeout stays null when absent and
            // goes to Mailer as null.
            int port = 25;
            if (_cmdline.HasFlagValue("port"))
                port = _cmdline.GetFlagValue<System.Int32>("port");

            int? timeout = null;
            if (_cmdline.HasFlagValue("timeout"))
                timeout = _cmdline.GetFlagValue<System.Int32>("timeout");

            Mailer mailer = new Mailer(host, port, user, password, useSSL, timeout);

            mailer.Send(from, to, subject, body);
            System.Console.WriteLine(String.Format("Mail sent at {0}", DateTime.Now));
        }
    }
}
