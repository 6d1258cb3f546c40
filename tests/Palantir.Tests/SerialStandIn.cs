using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Palantir.Tests
{
    /// <summary>
    /// The serial port of the tests (stubs/serial): a socat pty pair in a temp folder, one end linked
    /// as COM7 in the working folder (the form opens that relative name), the other end opened here
    /// as the far end, and the modem-line library preloaded. LD_PRELOAD only takes effect when a
    /// process starts, so a run without it builds the library with gcc and runs the test class once
    /// more in a child runner with it; each test then reports its own result from that run.
    /// </summary>
    public sealed class SerialStandIn : IDisposable
    {
        public const int PortNumber = 7;
        private const string Library = "libmodemlines.so";
        private static readonly Lazy<XDocument> ChildResults = new Lazy<XDocument>(RunChild);

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "palantir-" + Guid.NewGuid().ToString("N"));
        private readonly Process _socat;
        private readonly string _oldDirectory;

        public static bool Preloaded
        {
            get { return (Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "").Contains(Library); }
        }

        /// <summary>The far end of the pty pair.</summary>
        public SerialPort FarEnd { get; private set; }

        /// <summary>The file of the modem lines the far end holds on (MODEMLINES).</summary>
        public string LinesFile
        {
            get { return Environment.GetEnvironmentVariable("MODEMLINES"); }
        }

        public SerialStandIn()
        {
            if (!Preloaded)
                return;
            Directory.CreateDirectory(_folder);
            _socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link=COM{PortNumber} pty,raw,echo=0,link=far")
            {
                UseShellExecute = false,
                WorkingDirectory = _folder,
            });
            string far = Path.Combine(_folder, "far");
            DateTime until = DateTime.Now.AddSeconds(10);
            while (!(File.Exists(far) && File.Exists(Path.Combine(_folder, "COM" + PortNumber))) && DateTime.Now < until)
                Thread.Sleep(20);
            _oldDirectory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = _folder;
            FarEnd = new SerialPort(far) { Handshake = Handshake.None, ReadTimeout = 5000 };
            FarEnd.Open();
        }

        /// <summary>Reads exactly count bytes at the far end, or fails after the read timeout.</summary>
        public byte[] ReadFar(int count)
        {
            var data = new byte[count];
            for (int done = 0; done < count;)
                done += FarEnd.Read(data, done, count - done);
            return data;
        }

        /// <summary>The line settings of COM7 as the pty holds them (stty -a).</summary>
        public string DeviceSettings()
        {
            var stty = Process.Start(new ProcessStartInfo("stty", $"-F COM{PortNumber} -a") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = stty.StandardOutput.ReadToEnd();
            stty.WaitForExit();
            return text;
        }

        public void Dispose()
        {
            if (!Preloaded)
                return;
            FarEnd.Close();
            Environment.CurrentDirectory = _oldDirectory;
            _socat.Kill();
            _socat.WaitForExit();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Runs the test body here when the library is loaded; otherwise asserts the body's result in
        /// the child run.
        /// </summary>
        public static void Run(Action body, [CallerMemberName] string test = null)
        {
            if (Preloaded)
            {
                body();
                return;
            }
            XElement result = ChildResults.Value.Descendants("test").FirstOrDefault(e => (string)e.Attribute("method") == test);
            Assert.True(result != null, "The child run has no result for " + test + ": " + ChildResults.Value.Root.Attribute("output"));
            Assert.True((string)result.Attribute("result") == "Pass", result.ToString());
        }

        private static XDocument RunChild()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "palantir-run-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string library = BuildLibrary(bin);
                string xml = Path.Combine(folder, "results.xml");
                var info = new ProcessStartInfo("mono",
                    $"\"{Environment.GetCommandLineArgs()[0]}\" \"{typeof(SerialStandIn).Assembly.Location}\" -noshadow -class {typeof(MainFormTests).FullName} -xml \"{xml}\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                info.EnvironmentVariables["LD_PRELOAD"] = library;
                info.EnvironmentVariables["MODEMLINES"] = Path.Combine(folder, "lines");
                // The settings the licence check saves stay in the temp folder.
                info.EnvironmentVariables["XDG_CONFIG_HOME"] = folder;
                info.EnvironmentVariables["XDG_DATA_HOME"] = folder;
                using (Process child = Process.Start(info))
                {
                    var error = child.StandardError.ReadToEndAsync();
                    var output = child.StandardOutput.ReadToEndAsync();
                    if (!child.WaitForExit(300000))
                        child.Kill();
                    child.WaitForExit();
                    if (!File.Exists(xml))
                        return new XDocument(new XElement("assemblies", new XAttribute("output", output.Result + error.Result)));
                    XDocument results = XDocument.Load(xml);
                    results.Root.SetAttributeValue("output", output.Result + error.Result);
                    return results;
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Builds stubs/serial/modemlines.c beside the tests when the library is missing or older.</summary>
        private static string BuildLibrary(string bin)
        {
            string source = null;
            for (var dir = new DirectoryInfo(bin); dir != null && source == null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "stubs", "serial", "modemlines.c");
                if (File.Exists(candidate))
                    source = candidate;
            }
            string library = Path.Combine(bin, Library);
            if (source != null && (!File.Exists(library) || File.GetLastWriteTimeUtc(library) < File.GetLastWriteTimeUtc(source)))
            {
                var gcc = Process.Start(new ProcessStartInfo("gcc", $"-shared -fPIC -o \"{library}\" \"{source}\" -ldl") { UseShellExecute = false });
                gcc.WaitForExit();
                Assert.True(gcc.ExitCode == 0, "gcc could not build " + source);
            }
            return library;
        }
    }
}
