using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ParrotServices.Tests
{
    /// <summary>
    /// ParrotServices.exe started as its users start it (`mono ParrotServices.exe -mock`, or
    /// `mono-service` with a lock file of its own), from a temp folder: a copy of the exe beside a
    /// config that puts every port on a free port of this machine and sets the settings given.
    /// Connected to the debug trace port from the start; Dispose presses Enter (mock) or kills the
    /// service, and removes the folder.
    /// </summary>
    public sealed class ParrotProcess : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "parrot-" + Guid.NewGuid().ToString("N"));
        private readonly Process _process;
        private readonly bool _asService;
        private readonly Socket _trace;
        private readonly StringBuilder _traceText = new StringBuilder();

        public ParrotProcess(bool asService, string timeZone, params string[] settings)
        {
            _asService = asService;
            HelloPort = FreePort();
            TimePort = FreePort();
            EchoPort = FreePort();
            int tracePort = FreePort();
            Directory.CreateDirectory(_folder);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string exe = Path.Combine(_folder, "ParrotServices.exe");
            File.Copy(Path.Combine(bin, "ParrotServices.exe"), exe);

            var values = new StringBuilder();
            string[] ports = { "HelloServicePort", HelloPort.ToString(), "TimeServicePort", TimePort.ToString(),
                "EchoServicePort", EchoPort.ToString(), "DebugTracePort", tracePort.ToString() };
            foreach (string[] pairs in new[] { ports, settings })
                for (int i = 0; i < pairs.Length; i += 2)
                    values.AppendFormat("<setting name=\"{0}\" serializeAs=\"String\"><value>{1}</value></setting>", pairs[i], pairs[i + 1]);
            const string system = "System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
            File.WriteAllText(exe + ".config", $@"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <sectionGroup name=""applicationSettings"" type=""System.Configuration.ApplicationSettingsGroup, {system}"">
      <section name=""Alrivel.ParrotServices.Properties.Settings"" type=""System.Configuration.ClientSettingsSection, {system}"" />
    </sectionGroup>
  </configSections>
  <applicationSettings><Alrivel.ParrotServices.Properties.Settings>{values}</Alrivel.ParrotServices.Properties.Settings></applicationSettings>
</configuration>");

            var info = asService
                ? new ProcessStartInfo("mono-service", $"--debug -l:{_folder}/lock {exe}")
                : new ProcessStartInfo("mono", $"{exe} -mock");
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["MONO_PATH"] = bin;
            if (timeZone != null)
                info.EnvironmentVariables["TZ"] = timeZone;
            _process = Process.Start(info);
            _process.OutputDataReceived += (sender, e) => { };
            _process.BeginOutputReadLine();

            _trace = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { ReceiveTimeout = 500 };
            try
            {
                Retry(() => _trace.Connect(IPAddress.Loopback, tracePort));
                // The program takes the connection on a thread of its own; only then does it send
                // the trace to it.
                Thread.Sleep(1000);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public int HelloPort { get; }
        public int TimePort { get; }
        public int EchoPort { get; }

        /// <summary>
        /// Connects to 127.0.0.1:port (waiting while it is refused if wait is set), sends the text
        /// if any, and returns what the service sends until it closes.
        /// </summary>
        public static string Ask(int port, string send = null, bool wait = false)
        {
            using (var client = new TcpClient())
            {
                if (wait)
                    Retry(() => client.Connect(IPAddress.Loopback, port));
                else
                    client.Connect(IPAddress.Loopback, port);
                NetworkStream stream = client.GetStream();
                if (send != null)
                    stream.Write(Encoding.ASCII.GetBytes(send), 0, send.Length);
                var answer = new MemoryStream();
                stream.CopyTo(answer);
                return Encoding.ASCII.GetString(answer.ToArray());
            }
        }

        /// <summary>
        /// What the debug trace port has delivered, read until it holds the text (10 s at most).
        /// </summary>
        public string ReadTrace(string until)
        {
            var buffer = new byte[4096];
            for (var end = DateTime.Now.AddSeconds(10); !_traceText.ToString().Contains(until) && DateTime.Now < end;)
            {
                try
                {
                    int read = _trace.Receive(buffer);
                    _traceText.Append(Encoding.UTF8.GetString(buffer, 0, read));
                }
                catch (SocketException) { }
            }
            return _traceText.ToString();
        }

        public void Dispose()
        {
            _trace.Close();
            if (!_asService && !_process.HasExited)
                _process.StandardInput.WriteLine();
            if (!_process.WaitForExit(_asService ? 0 : 15000))
                _process.Kill();
            _process.WaitForExit();
            Directory.Delete(_folder, true);
        }

        private static void Retry(Action connect)
        {
            for (var end = DateTime.Now.AddSeconds(20); ; Thread.Sleep(100))
            {
                try
                {
                    connect();
                    return;
                }
                catch (SocketException) when (DateTime.Now < end) { }
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
