/*
 * A console tool that either listens on a TCP port or connects to one, and writes each received
 * piece of text to the trace log, under a category parsed from the text when one is found. Main
 * first upgrades the user settings if needed and checks the licence, then adds a console trace
 * listener and an optional file listener, and then takes server or client mode from the command
 * line or a prompt. In server mode a ServerSocket reads the data and its OnRead handler logs the
 * text, while Main only idles until Ctrl+C. In client mode Main retries the connection while it is
 * refused, then reads in a loop until the peer closes. The two static socket fields are shared
 * with ExecuteSocketShutdown, which runs on Ctrl+C and in Main's finally block.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using Alrivel.Menhir.Net;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Utils;
using System.Net.Sockets;
using System.Net;
using Alrivel.Menhir.Base;
using Alrivel.Internal.Object;

namespace Alrivel.PortTracer
{
    [LicenseProvider(typeof(AlrivelLicenseProvider))]
    public class Program
    {
        /// <summary>
        /// Set by CheckLicence through the out parameter of ExecuteValidation, and stays null when
        /// debug mode skips validation.
        /// </summary>
        internal static AlrivelLicense CurrentLicense = null;

        /// <summary>
        /// Main parses this with ignoreCase true, so "client" or "CLIENT" both select Client, and
        /// any other text throws into Main's catch.
        /// </summary>
        protected enum Mode
        {
            Server,
            Client
        }

        static CommandLineParameter _cmdLine = new CommandLineParameter();
        static Mode _mode = Mode.Server;

        /// <summary>
        /// Only one of these two sockets is set in a run: the listener in server mode, the outgoing
        /// socket in client mode.
        /// </summary>
        static ServerSocket _serverSocket = null;
        static Socket _comSocket = null;

        /// <summary>
        /// Nulling _serverSocket after Deactive means a second call, such as Ctrl+C followed by the
        /// finally block, skips the server branch. The client branch runs only while the socket
        /// still reports Connected.
        /// </summary>
        static void ExecuteSocketShutdown()
        {
            Console.ForegroundColor = ConsoleColor.DarkRed;
            if (_serverSocket != null)
            {
                TraceLog.Information("Shutdown the connection...");
                _serverSocket.Deactive();
                _serverSocket = null;
            }
            if (_comSocket != null && _comSocket.Connected)
            {
                TraceLog.Information("Shutdown the connection...");
                _comSocket.Shutdown(SocketShutdown.Both);
                _comSocket.Disconnect(false);
                _comSocket.Close(1000);
            }
        }

        /// <summary>
        /// e.Cancel stays false, so the process still ends after the sockets are released.
        /// </summary>
        static void Console_CancelKeyPress(object sender, ConsoleCancelEventArgs e)
        {
            ExecuteSocketShutdown();
        }

        static void ServerSocket_OnRead(Socket socket)
        {
            String readText = _serverSocket.ReceivedText;
            // A non-null category means the text names a known category, and it is logged under
            // it. Otherwise it is logged as plain information.
            if (TraceLog.ParseCategoryByText(readText, false) != null)
            {
                TraceLog.WriteLine(readText, TraceLog.ParseCategoryByText(readText, false).Value);
            }
            else
            {
                TraceLog.Information(readText);
            }
        }

        /// <summary>
        /// Prüft die Lizenz
        /// </summary>
        /// <returns></returns>
        internal static bool CheckLicence()
        {
            // Starts as true, so when Debugging.IsDebugMode is set the check is skipped and
            // passes.
            bool state = true;
            if (!Debugging.IsDebugMode)
            {
                //// Lizenzprüfung
                bool accepted = Alrivel.PortTracer.Properties.Settings.Default.AgreementAccepted;
                bool isCommercialUse = Alrivel.PortTracer.Properties.Settings.Default.IsCommercialUse;
                ConsoleLicenceAgreement licenceAgreement = new ConsoleLicenceAgreement();
                // Both flags go in by ref so validation can change them, and they are written back
                // and saved so the answer persists to the next start.
                state = AlrivelLicenseManager.ExecuteValidation(typeof(Program), licenceAgreement, ref accepted, ref isCommercialUse, false, out CurrentLicense);
                Alrivel.PortTracer.Properties.Settings.Default.AgreementAccepted = accepted;
                Alrivel.PortTracer.Properties.Settings.Default.IsCommercialUse = isCommercialUse;
                Alrivel.PortTracer.Properties.Settings.Default.Save();
            }
            return state;
        }

        static void Main(string[] args)
        {
            try
            {
                // Registered before any prompt, so Ctrl+C during input still runs the shutdown.
                Console.CancelKeyPress += new ConsoleCancelEventHandler(Console_CancelKeyPress);

                ConsoleConfigurator.Initialize();
                ConsoleConfigurator.WriteHeader();

                // Pürfen auf Upgrade
                if (!PortTracer.Properties.Settings.Default.AgreementAccepted)
                {
                    // Runs only while the agreement is not yet accepted in the current settings,
                    // so values from an earlier installed version are brought over before the
                    // licence check reads them.
                    PortTracer.Properties.Settings.Default.Upgrade();
                }

                // Lizenzprüfung
                bool hasLicense = CheckLicence();
                // The exception goes to the catch below, which prints it and then shuts down.
                if (!hasLicense)
                {
                    throw new Exception(Alrivel.PortTracer.Properties.Resources.LicenceFailed);
                }

                Trace.Listeners.Add(new Alrivel.Menhir.Log.ColoredConsoleTraceListener());
                if (_cmdLine.HasFlagValue("file"))
                {
                    // Flushed after each write: server mode only ends by Ctrl+C.
                    Trace.AutoFlush = true;
                    // File.Create overwrites any existing file of that name.
                    Trace.Listeners.Add(new TextWriterTraceListener(File.Create(_cmdLine.GetFlagValue<String>("file"))));
                }

                _mode = (Mode)Enum.Parse(typeof(Mode), ConsoleConfigurator.GetOrAskParameter("mode", "Enter Mode [server,client]", _cmdLine), true);
                if (_mode == Mode.Server)
                {
                    // int.Parse throws on non-numeric input, which ends the program through the
                    // catch.
                    int usePort = int.Parse(ConsoleConfigurator.GetOrAskParameter("port", "Enter Port-Number", _cmdLine));

                    TraceLog.Information("Create listener on port {0}", usePort);
                    TraceLog.Information("Waiting for data...");

                    // IPAddress.Any listens on every local interface.
                    _serverSocket = new ServerSocket(IPAddress.Any, usePort);
                    _serverSocket.OnRead += new ServerSocket.ConnectionDelegate(ServerSocket_OnRead);
                    _serverSocket.Active();

                    // Keeps the process alive while reading happens in the OnRead handler, and
                    // only Ctrl+C ends it.
                    while (true) { Thread.Sleep(500); }
                }
                else if (_mode == Mode.Client)
                {
                    string host = ConsoleConfigurator.GetOrAskParameter("server", "Enter Server to connect", _cmdLine);
                    int usePort = int.Parse(ConsoleConfigurator.GetOrAskParameter("port", "Enter Port-Number", _cmdLine));

                    TraceLog.Information("Create communication socket");
                    // Created once as IPv4 TCP and reused for every connect attempt.
                    _comSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    while (true)
                    {
                        try
                        {
                            TraceLog.Information("Try to connect to server {0} on port {1}", host, usePort);
                            _comSocket.Connect(host, usePort);
                            TraceLog.Information("Connection accepted.");
                            TraceLog.Information("Waiting for data...");
                            break;
                        }
                        catch (SocketException se)
                        {
                            // Only a refused connection is retried, at once and without delay, so
                            // a client started before its server keeps trying until the server
                            // listens. Any other socket error goes to the outer catch.
                            if (se.SocketErrorCode == SocketError.ConnectionRefused)
                            {
                                TraceLog.Exception(se);
                            }
                            else
                            {
                                throw se;
                            }
                        }
                    }

                    // Text longer than 4096 bytes arrives over several passes, and each chunk is
                    // logged with its own timestamp.
                    byte[] data = new byte[4096];
                    Console.ForegroundColor = ConsoleColor.DarkGray;
                    while (_comSocket.Connected)
                    {
                        int receivedDataLength = _comSocket.Receive(data);
                        // Receive returns 0 once the peer has closed the connection, and that ends
                        // the loop.
                        if (receivedDataLength == 0 && _comSocket.Available == 0)
                        {
                            break;
                        }

                        string readText = Encoding.UTF8.GetString(data, 0, receivedDataLength);
                        // The category is parsed from the whole line, including the timestamp
                        // prefix.
                        string writeText = DateTime.Now.ToString() + " : " + readText;
                        if (TraceLog.ParseCategoryByText(writeText, false) != null)
                        {
                            TraceLog.WriteLine(writeText, TraceLog.ParseCategoryByText(writeText, false).Value);
                        }
                        else
                        {
                            TraceLog.Information(writeText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ConsoleConfigurator.WriteExeption(ex);
                Thread.Sleep(500);
            }
            finally
            {
                // Runs after the client loop ends normally and after every error, releasing
                // whichever socket was set.
                ExecuteSocketShutdown();
            }
        }

    }
}
