using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Menhir.Utils;

namespace Updater.Tests
{
    /// <summary>
    /// A temp folder laid out as a program with the Updater beside it: app/ (the install base) with
    /// app/Updater/ (a copy of the Updater build, its Updater.cfgx and a trace listener in its
    /// config), server/ (the update server's folder) and the Updater's temp and user folders.
    /// Runs Updater.exe as the programs start it, serves server/ by python3 -m http.server or the
    /// stubs/UpdateServer stand-in on 127.0.0.1, and stops all of it on Dispose.
    /// </summary>
    public sealed class UpdaterSetup : IDisposable
    {
        private readonly List<Process> _servers = new List<Process>();
        private readonly StringBuilder _httpLog = new StringBuilder();

        public UpdaterSetup()
        {
            Folder = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                string target = Path.Combine(UpdaterFolder, Path.GetFileName(file));
                Directory.CreateDirectory(UpdaterFolder);
                File.Copy(file, target);
            }
            Directory.CreateDirectory(ServerFolder);
            Directory.CreateDirectory(Path.Combine(Folder, "tmp"));
            string config = UpdaterExe + ".config";
            File.WriteAllText(config, File.ReadAllText(config).Replace("</configuration>",
                "<system.diagnostics><trace autoflush=\"true\"><listeners><add name=\"file\" type=\"System.Diagnostics.TextWriterTraceListener\" initializeData=\"" +
                Path.Combine(UpdaterFolder, "trace.log") + "\" /></listeners></trace></system.diagnostics></configuration>"));
        }

        public string Folder { get; }
        public string AppFolder => Path.Combine(Folder, "app");
        public string UpdaterFolder => Path.Combine(AppFolder, "Updater");
        public string UpdaterExe => Path.Combine(UpdaterFolder, "Updater.exe");
        public string SettingsFile => Path.Combine(UpdaterFolder, "Updater.cfgx");
        public string ServerFolder => Path.Combine(Folder, "server");

        public string Trace
        {
            get
            {
                string file = Path.Combine(UpdaterFolder, "trace.log");
                return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
            }
        }

        /// <summary>
        /// The requests python's http.server has logged: "GET /path".
        /// </summary>
        public string[] HttpRequests
        {
            get
            {
                lock (_httpLog)
                    return _httpLog.ToString().Split('\n').Where(l => l.Contains("\"GET ")).Select(l => l.Split('"')[1].Split(' ')[0] + " " + l.Split('"')[1].Split(' ')[1]).ToArray();
            }
        }

        /// <summary>
        /// Writes Updater.cfgx with the given settings (name, value, ...).
        /// </summary>
        public void WriteSettings(params string[] settings)
        {
            var values = new StringBuilder();
            for (int i = 0; i < settings.Length; i += 2)
                values.AppendFormat("<{0}>{1}</{0}>", settings[i], SecurityElementEscape(settings[i + 1]));
            File.WriteAllText(SettingsFile, "<Settings><UpdaterSettings>" + values + "</UpdaterSettings></Settings>");
        }

        public string ReadSetting(string name)
        {
            var document = new System.Xml.XmlDocument();
            document.Load(SettingsFile);
            return document.SelectSingleNode("/Settings/UpdaterSettings/" + name)?.InnerText;
        }

        public void WriteServerFile(string path, string text)
        {
            string file = Path.Combine(ServerFolder, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        public static string Md5(string file)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(file))
                return string.Concat(md5.ComputeHash(stream).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// Runs Updater.exe with the flags in app/ and returns its exit code, after the processes it
        /// started (the -remove run, the executable) have ended.
        /// </summary>
        public int Run(params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + UpdaterExe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                WorkingDirectory = AppFolder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            SetEnvironment(info);
            using (Process process = Process.Start(info))
            {
                process.OutputDataReceived += (s, e) => { };
                process.ErrorDataReceived += (s, e) => { };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                if (!process.WaitForExit(90000))
                {
                    process.Kill();
                    throw new TimeoutException("Updater.exe " + string.Join(" ", args) + " did not end.");
                }
                process.WaitForExit();
                WaitStartedProcesses();
                return process.ExitCode;
            }
        }

        public static string Encode(string value)
        {
            return CommandLineParameter.EncodeValue(value);
        }

        /// <summary>
        /// Serves server/ by python3 -m http.server; returns its URL.
        /// </summary>
        public string StartHttpServer()
        {
            int port = FreePort();
            var info = new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory \"{ServerFolder}\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            };
            Process server = Process.Start(info);
            _servers.Add(server);
            server.ErrorDataReceived += (s, e) => { lock (_httpLog) _httpLog.AppendLine(e.Data); };
            server.OutputDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            server.BeginOutputReadLine();
            WaitListening(port);
            return "http://127.0.0.1:" + port;
        }

        /// <summary>
        /// Serves server/ by stubs/UpdateServer over .NET Remoting ("tcp") or the Alrivel
        /// TcpExecutionServer ("tcps"); returns its URL.
        /// </summary>
        public string StartStubServer(string kind)
        {
            int port = FreePort();
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(UpdaterFolder, "UpdateServer.exe")}\" {kind} {port} \"{ServerFolder}\" Updates")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            Process server = Process.Start(info);
            _servers.Add(server);
            server.StandardOutput.ReadLine();
            WaitListening(port);
            return $"{kind}://127.0.0.1:{port}/Updates";
        }

        /// <summary>
        /// Runs Program.Main of the Updater copy with the flags in a domain of its own, based in
        /// app/Updater as the program is. Once a form of the given type shows, the driver (a static
        /// method of this assembly taking the form) runs on its thread; its answer is returned.
        /// </summary>
        public string RunInDomain(string[] args, string formTypeName, string driverMethod, out int exitCode)
        {
            var setup = new AppDomainSetup { ApplicationBase = UpdaterFolder, ConfigurationFile = UpdaterExe + ".config" };
            AppDomain domain = AppDomain.CreateDomain("Updater", null, setup);
            string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "user"));
            try
            {
                var runner = (DomainRunner)domain.CreateInstanceAndUnwrap(typeof(DomainRunner).Assembly.FullName, typeof(DomainRunner).FullName);
                string answer = runner.Run(UpdaterExe, args, formTypeName, driverMethod, out exitCode);
                return answer;
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
                AppDomain.Unload(domain);
            }
        }

        public void Dispose()
        {
            foreach (Process server in _servers)
            {
                if (!server.HasExited)
                {
                    if (server.StartInfo.RedirectStandardInput)
                        server.StandardInput.Close();
                    if (!server.WaitForExit(5000))
                        server.Kill();
                }
                server.WaitForExit();
                server.Dispose();
            }
            WaitStartedProcesses();
            Directory.Delete(Folder, true);
        }

        private void SetEnvironment(ProcessStartInfo info)
        {
            info.EnvironmentVariables["TMPDIR"] = Path.Combine(Folder, "tmp");
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Folder, "user");
        }

        /// <summary>
        /// Waits for the processes the Updater started from this folder (at most 30 s), then stops
        /// those left.
        /// </summary>
        private void WaitStartedProcesses()
        {
            for (var end = DateTime.Now.AddSeconds(30); ; Thread.Sleep(200))
            {
                var left = Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(p => p.All(char.IsDigit))
                    .Where(p => ReadCommandLine(p).Contains(Folder) && !_servers.Any(s => s.Id.ToString() == p)).ToList();
                if (left.Count == 0)
                    return;
                if (DateTime.Now > end)
                {
                    left.ForEach(p => { try { Process.GetProcessById(int.Parse(p)).Kill(); } catch (ArgumentException) { } });
                    return;
                }
            }
        }

        private static string ReadCommandLine(string pid)
        {
            try
            {
                return File.ReadAllText("/proc/" + pid + "/cmdline");
            }
            catch (IOException)
            {
                return string.Empty;
            }
            catch (UnauthorizedAccessException)
            {
                return string.Empty;
            }
        }

        private static string SecurityElementEscape(string value)
        {
            return System.Security.SecurityElement.Escape(value);
        }

        private static void WaitListening(int port)
        {
            for (var end = DateTime.Now.AddSeconds(20); ; Thread.Sleep(100))
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException) when (DateTime.Now < end)
                {
                }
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

    /// <summary>
    /// Runs in the Updater's domain: hands the flags to Program (which otherwise reads the
    /// process's command line, here the test runner's), runs its Main as the entry assembly, and
    /// drives the form it shows.
    /// </summary>
    public sealed class DomainRunner : MarshalByRefObject
    {
        public string Run(string exe, string[] args, string formTypeName, string driverMethod, out int exitCode)
        {
            Assembly updater = Assembly.LoadFrom(exe);
            updater.GetType("Alrivel.Updater.Program").GetField("_cmdLine", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new CommandLineParameter(args));
            string answer = null;
            Exception failure = null;
            bool driven = false;
            MethodInfo method = typeof(DomainRunner).Assembly.GetTypes().Select(t => t.GetMethod(driverMethod, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).First(m => m != null);
            // Idle comes on the UI thread once the form is shown and its Load has run, so the
            // driver never races the form's own start.
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formTypeName && f.IsHandleCreated && f.Visible);
                if (form == null || driven)
                    return;
                driven = true;
                Application.Idle -= idle;
                try
                {
                    answer = (string)method.Invoke(null, new object[] { form });
                }
                catch (Exception ex)
                {
                    failure = ex;
                    Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.BeginInvoke((MethodInvoker)f.Close));
                }
            };
            Application.Idle += idle;
            var watchdog = new System.Threading.Timer(_ =>
            {
                if (driven) return;
                failure = new TimeoutException("No " + formTypeName + " was shown.");
                Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.BeginInvoke((MethodInvoker)f.Close));
            }, null, 30000, Timeout.Infinite);
            exitCode = AppDomain.CurrentDomain.ExecuteAssembly(exe);
            watchdog.Dispose();
            Application.Idle -= idle;
            if (failure != null)
                throw new Exception("Driving the form failed: " + failure);
            return answer;
        }
    }
}
