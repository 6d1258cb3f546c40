using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PortTracer.Tests
{
    /// <summary>
    /// PortTracer.exe started as a user starts it in a terminal: under `script`, which gives it a
    /// pseudo terminal (so Mono writes the console colours as ANSI codes, TERM=xterm-256color),
    /// with a HOME of its own in a temp folder (so its settings start empty). It answers the
    /// licence agreement on the terminal: accept and private use, or decline. Dispose presses
    /// Ctrl+C and removes the folder.
    /// </summary>
    public sealed class TracerProcess : IDisposable
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "tracer-" + Guid.NewGuid().ToString("N"));
        private readonly Process _process;
        private readonly StringBuilder _output = new StringBuilder();

        public TracerProcess(bool accept, string args)
        {
            Directory.CreateDirectory(_folder);
            string command = $"mono '{Path.Combine(Bin, "PortTracer.exe")}' {args}";
            var info = new ProcessStartInfo("script", $"-qfc \"{command}\" /dev/null")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = _folder,
            };
            info.EnvironmentVariables["HOME"] = _folder;
            info.EnvironmentVariables["TERM"] = "xterm-256color";
            _process = Process.Start(info);
            new Thread(() =>
            {
                var buffer = new char[4096];
                for (int read; (read = _process.StandardOutput.Read(buffer, 0, buffer.Length)) > 0;)
                    lock (_output)
                        _output.Append(buffer, 0, read);
            }) { IsBackground = true }.Start();

            WaitFor("agreement? [y/n] ");
            Type(accept ? "y\r" : "n\r");
            if (accept)
            {
                WaitFor("purpose? [y/n] ");
                Type("n\r");
            }
        }

        public bool WaitForExit() => _process.WaitForExit(10000);

        /// <summary>
        /// The terminal output so far, read until it holds the text (20 s at most).
        /// </summary>
        public string WaitFor(string text)
        {
            for (var end = DateTime.Now.AddSeconds(20); ; Thread.Sleep(50))
            {
                lock (_output)
                    if (_output.ToString().Contains(text) || DateTime.Now > end)
                        return _output.ToString();
            }
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                Type("\x03");
            if (!_process.WaitForExit(10000))
                _process.Kill();
            _process.WaitForExit();
            Directory.Delete(_folder, true);
        }

        private void Type(string keys)
        {
            _process.StandardInput.Write(keys);
            _process.StandardInput.Flush();
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Connects to 127.0.0.1:port, waiting while it is refused (20 s at most).
        /// </summary>
        public static TcpClient Connect(int port)
        {
            for (var end = DateTime.Now.AddSeconds(20); ; Thread.Sleep(100))
            {
                var client = new TcpClient();
                try
                {
                    client.Connect(IPAddress.Loopback, port);
                    return client;
                }
                catch (SocketException) when (DateTime.Now < end)
                {
                    client.Close();
                }
            }
        }
    }
}
