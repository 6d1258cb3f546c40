// Stand-in for the update server of the Updater (002), which is not in this repository: serves a
// folder through IRemotingUpdateServer, over .NET Remoting (tcp://) or the Alrivel
// TcpExecutionServer (tcps://), on 127.0.0.1.
//   mono UpdateServer.exe tcp|tcps PORT FOLDER [NAME]
// The Updater's UpdateServer setting is then tcp(s)://127.0.0.1:PORT/NAME (NAME defaults to
// UpdateServer). A product's files are taken from the sub folder named after the product, else
// from FOLDER itself. Runs until its standard input ends or a line is entered.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Net;

namespace Alrivel.Stubs
{
    public class FolderUpdateServer : MarshalByRefObject, IRemotingUpdateServer
    {
        private const int ChunkSize = 16 * 1024;
        private readonly string _folder;

        public FolderUpdateServer(string folder)
        {
            _folder = Path.GetFullPath(folder);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public bool TestConnection()
        {
            return Directory.Exists(_folder);
        }

        public string DownloadString(string source)
        {
            return File.ReadAllText(Resolve(source));
        }

        public RemotingDataResponse DownloadFile(string source, long position)
        {
            using (FileStream stream = File.OpenRead(Resolve(source)))
            {
                stream.Position = position;
                var buffer = new byte[Math.Max(0, Math.Min(ChunkSize, stream.Length - position))];
                int read = stream.Read(buffer, 0, buffer.Length);
                Array.Resize(ref buffer, read);
                long done = position + read;
                return new RemotingDataResponse(buffer, (short)(stream.Length == 0 ? 100 : done * 100 / stream.Length), done >= stream.Length);
            }
        }

        public byte[] DownloadFile(string source, long position, out short percentage, out bool finished)
        {
            RemotingDataResponse response = DownloadFile(source, position);
            percentage = response.Percentage;
            finished = response.Finished;
            return response.Data;
        }

        public string GetRootLocation(string name)
        {
            return Directory.Exists(Path.Combine(_folder, name ?? string.Empty)) ? name : ".";
        }

        private string Resolve(string source)
        {
            return Path.Combine(_folder, source.Replace('\\', '/').TrimStart('/'));
        }

        private static void WaitListening(int port)
        {
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                try
                {
                    using (new System.Net.Sockets.TcpClient("127.0.0.1", port))
                        return;
                }
                catch (System.Net.Sockets.SocketException)
                {
                }
            }
        }

        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: UpdateServer.exe tcp|tcps PORT FOLDER [NAME]");
                return 1;
            }
            int port = int.Parse(args[1]);
            string name = args.Length > 3 ? args[3] : "UpdateServer";
            var server = new FolderUpdateServer(args[2]);
            TcpExecutionServer executionServer = null;
            if (args[0] == "tcps")
            {
                executionServer = new TcpExecutionServer(IPAddress.Loopback, port);
                executionServer.AddChannel(name, server);
                new Thread(executionServer.Start) { IsBackground = true }.Start();
                WaitListening(port);
            }
            else
            {
                var properties = new Hashtable { { "port", port }, { "bindTo", "127.0.0.1" } };
                ChannelServices.RegisterChannel(new TcpChannel(properties, null, null), false);
                RemotingServices.Marshal(server, name);
            }
            Console.WriteLine("{0}://127.0.0.1:{1}/{2} serves {3}", args[0], port, name, server._folder);
            Console.ReadLine();
            executionServer?.Stop();
            return 0;
        }
    }
}
