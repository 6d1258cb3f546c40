using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Npgsql;

namespace Menhir.Tests
{
    /// <summary>
    /// A PostgreSQL 15 server in a temp folder on 127.0.0.1 and a free port, stopped and removed
    /// at the end. As root it runs as the user postgres, since the server refuses root.
    /// </summary>
    public sealed class SqlPostgresServer : IDisposable
    {
        private const string BinFolder = "/usr/lib/postgresql/15/bin";
        private readonly string _dataFolder;

        public SqlPostgresServer()
        {
            _dataFolder = Path.Combine(Path.GetTempPath(), "menhir-pg-" + Guid.NewGuid().ToString("N"));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Run("initdb", $"-D {_dataFolder} -U postgres -A trust -E UTF8 --locale=C --no-sync");
            Run("pg_ctl", $"-D {_dataFolder} -l {_dataFolder}/server.log -w -o \"-h 127.0.0.1 -p {port} -k {_dataFolder}\" start");
            ConnectionString = $"Host=127.0.0.1;Port={port};Username=postgres;Database=postgres;Pooling=false";
        }

        public string ConnectionString { get; }

        public NpgsqlConnection Open()
        {
            var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        public void Dispose()
        {
            try
            {
                Run("pg_ctl", $"-D {_dataFolder} -m fast -w stop");
            }
            finally
            {
                Directory.Delete(_dataFolder, true);
            }
        }

        private static void Run(string tool, string arguments)
        {
            var info = Environment.UserName == "root"
                ? new ProcessStartInfo("/usr/sbin/runuser", $"-u postgres -- {BinFolder}/{tool} {arguments}")
                : new ProcessStartInfo($"{BinFolder}/{tool}", arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException($"{tool} failed ({process.ExitCode}): {output}{error.Result}");
            }
        }
    }
}
