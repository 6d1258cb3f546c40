extern alias console;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Alrivel.Menhir.Utils;
using Xunit;
using ConsoleProgram = console::Alrivel.Mailino.Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mailino.Tests
{
    public class ConsoleTests
    {
        private static readonly string[] Flags = { "-server:127.0.0.1", "-user:jane", "-password:secret", "-from:jane@sender.example", "-to:joe@receiver.example" };

        /// <summary>
        /// The user's private-use answer as the licence check leaves it in the program's Settings.
        /// </summary>
        internal static void AcceptPrivateUse(Assembly program)
        {
            var settings = (ApplicationSettingsBase)program.GetType("Alrivel.Mailino.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["AgreementAccepted"] = true;
            settings["IsCommercialUse"] = false;
        }

        internal static void AssertMail(string mail, string from, string to, string subject, string body)
        {
            Assert.Contains("From: " + from + "\n", mail);
            Assert.Contains("To: " + to + "\n", mail);
            Assert.Contains("Subject: " + subject + "\n", mail);
            Assert.EndsWith("\n\n" + body, mail.TrimEnd());
        }

        /// <summary>
        /// Start as Main calls it after the licence check, with the given command line and console input.
        /// </summary>
        private static string Start(string input, params string[] args)
        {
            AcceptPrivateUse(typeof(ConsoleProgram).Assembly);
            var program = new ConsoleProgram();
            typeof(ConsoleProgram).GetField("_cmdline", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(program, new CommandLineParameter(args));
            TextWriter consoleOut = Console.Out;
            TextReader consoleIn = Console.In;
            var output = new StringWriter();
            Console.SetOut(output);
            Console.SetIn(new StringReader(input));
            try { program.Start(); }
            finally { Console.SetOut(consoleOut); Console.SetIn(consoleIn); }
            return output.ToString();
        }

        [Fact]
        public void StartWithAllFlagsSendsOneMail()
        {
            using (var host = new SmtpHost())
            {
                string output = Start("", Flags.Concat(new[] { "-port:" + host.Port, "-subject:Greetings", "-body:See you at noon" }).ToArray());

                Assert.Contains("Mail sent at", output);
                AssertMail(Assert.Single(host.Mails), "jane@sender.example", "joe@receiver.example", "Greetings", "See you at noon");
            }
        }

        [Fact]
        public void FlagLeftOutIsAskedForOnTheConsole()
        {
            using (var host = new SmtpHost())
            {
                string output = Start("  Asked subject \n", Flags.Concat(new[] { "-port:" + host.Port, "-body:Text" }).ToArray());

                Assert.Contains("Subject: ", output);
                AssertMail(Assert.Single(host.Mails), "jane@sender.example", "joe@receiver.example", "Asked subject", "Text");
            }
        }

        /// <summary>
        /// The whole program in a child process with its settings in the given home: the user accepts
        /// the agreement for private use at the prompt, then the input goes on as given.
        /// </summary>
        private static string Run(string home, string args, string input)
        {
            var start = new ProcessStartInfo("mono", "\"" + typeof(ConsoleProgram).Assembly.Location + "\" " + args)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            foreach (string name in new[] { "HOME", "XDG_DATA_HOME", "XDG_CONFIG_HOME" })
                start.EnvironmentVariables[name] = name == "HOME" ? home : Path.Combine(home, name == "XDG_CONFIG_HOME" ? ".config" : ".local");
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write("y\nn\n" + input);
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(0, process.ExitCode);
                Assert.DoesNotContain("licence check failed", output);
                return output;
            }
        }

        /// <summary>
        /// The send to a port nobody listens on fails.
        /// </summary>
        [Fact]
        public void RefusedConnectionIsWrittenAndTheProgramEnds()
        {
            string home = Path.Combine(Path.GetTempPath(), "mailino-home-" + Guid.NewGuid().ToString("N"));
            try
            {
                string output = Run(home, string.Join(" ", Flags) + " -port:" + SmtpHost.FreePort() + " -subject:S -body:B", "");

                Assert.Matches(@"--- Exception ---\s+\S", output);
                Assert.DoesNotContain("Mail sent", output);
            }
            finally
            {
                if (Directory.Exists(home)) Directory.Delete(home, true);
            }
        }

        /// <summary>
        /// -usessl on another port than 465 is STARTTLS (the login follows it), with the certificate
        /// trusted for the program's HOME.
        /// </summary>
        [Fact]
        public void UseSslOnAnotherPortSendsThroughStartTls()
        {
            using (var host = new SmtpHost("tls"))
            {
                string output = Run(host.Home, "-server:localhost -user:jane -password:secret -port:" + host.Port + " -usessl -from:jane@sender.example -to:joe@receiver.example -subject:Greetings -body:Hello", "");

                Assert.Contains("Mail sent at", output);
                AssertMail(Assert.Single(host.Mails), "jane@sender.example", "joe@receiver.example", "Greetings", "Hello");
            }
        }
    }
}
