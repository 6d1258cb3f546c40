using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace PortTracer.Tests
{
    public class PortTracerTests
    {
        // Mono's escape codes on xterm-256color: DarkGray (InformationColor) 90, DarkYellow
        // (WarningColor) 33, DarkRed (ErrorColor) 31, DarkGreen (SuccessColor) 32.

        [Fact]
        public void ClientModePrintsTheTraceLinesOfParrotServicesInTheirCategoryColour()
        {
            string folder = Path.Combine(Path.GetTempPath(), "parrot-" + Guid.NewGuid().ToString("N"));
            int hello = TracerProcess.FreePort(), trace = TracerProcess.FreePort();
            Process parrot = StartParrot(folder, "HelloServicePort", hello, "DebugTracePort", trace,
                "TimeServiceEnabled", "False", "EchoServiceEnabled", "False");
            try
            {
                TracerProcess.Connect(trace).Close();
                using (var tracer = new TracerProcess(true, $"-mode:client -server:127.0.0.1 -port:{trace}"))
                {
                    tracer.WaitFor("Waiting for data...");
                    using (TcpClient client = TracerProcess.Connect(hello))
                        client.GetStream().CopyTo(Stream.Null);

                    string output = tracer.WaitFor("Sent data 'Hello'");
                    Assert.Matches(@"\x1b\[90m[^\x1b]* : Information: Alrivel:HelloService: Sent data 'Hello' to '127\.0\.0\.1:\d+'", output);
                }
            }
            finally
            {
                parrot.Kill();
                parrot.WaitForExit();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ServerModePrintsWhatAClientSendsInTheColourOfItsCategory()
        {
            int port = TracerProcess.FreePort();
            using (var tracer = new TracerProcess(true, $"-mode:server -port:{port}"))
            using (TcpClient client = TracerProcess.Connect(port))
            {
                string output = null;
                foreach (string text in new[] { "Warning: disk almost full", "Error: no route", "Success: copied", "just words" })
                {
                    client.GetStream().Write(Encoding.UTF8.GetBytes(text), 0, text.Length);
                    output = tracer.WaitFor(text);
                }
                Assert.Matches(@"\x1b\[33m[^\x1b]*: Warning: disk almost full\r\n", output);
                Assert.Matches(@"\x1b\[31m[^\x1b]*: Error: no route\r\n", output);
                Assert.Matches(@"\x1b\[32m[^\x1b]*: Success: copied\r\n", output);
                Assert.Matches(@"\x1b\[90m[^\x1b]*: just words\r\n", output);
            }
        }

        [Fact]
        public void FileFlagWritesTheSameLinesToTheFile()
        {
            int port = TracerProcess.FreePort();
            string file = Path.GetTempFileName();
            try
            {
                using (var tracer = new TracerProcess(true, $"-mode:server -port:{port} -file:{file}"))
                using (TcpClient client = TracerProcess.Connect(port))
                {
                    client.GetStream().Write(Encoding.UTF8.GetBytes("Warning: disk almost full"), 0, 25);
                    tracer.WaitFor("disk almost full");
                }
                // Ctrl+C ended it.
                string written = File.ReadAllText(file);
                Assert.Contains("Information: Create listener on port " + port, written);
                Assert.Contains("Warning: Warning: disk almost full", written);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DecliningTheAgreementEndsWithTheLicenceFailureBeforeListening()
        {
            using (var tracer = new TracerProcess(false, $"-mode:server -port:{TracerProcess.FreePort()}"))
            {
                Assert.True(tracer.WaitForExit());
                string output = tracer.WaitFor("The licence check failed.");
                Assert.Contains("The licence check failed.", output);
                Assert.DoesNotContain("Create listener", output);
            }
        }

        /// <summary>
        /// ParrotServices.exe -mock from a copy in the folder, beside a config with the settings given.
        /// </summary>
        private static Process StartParrot(string folder, params object[] settings)
        {
            Directory.CreateDirectory(folder);
            string exe = Path.Combine(folder, "ParrotServices.exe");
            File.Copy(Path.Combine(TracerProcess.Bin, "ParrotServices.exe"), exe);
            var values = new StringBuilder();
            for (int i = 0; i < settings.Length; i += 2)
                values.AppendFormat("<setting name=\"{0}\" serializeAs=\"String\"><value>{1}</value></setting>", settings[i], settings[i + 1]);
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
            var info = new ProcessStartInfo("mono", $"'{exe}' -mock") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            info.EnvironmentVariables["MONO_PATH"] = TracerProcess.Bin;
            Process parrot = Process.Start(info);
            parrot.OutputDataReceived += (sender, e) => { };
            parrot.BeginOutputReadLine();
            return parrot;
        }
    }
}
