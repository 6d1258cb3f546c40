using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Updater.Tests
{
    public class UpdaterTests
    {
        private const string Link = "updates.xml";

        private static string[] Settings(string server, string version, params string[] more)
        {
            return new[] { "UpdateServer", server, "UpdateDefinitionLink", Link, "SoftwareName", "Demo", "Version", version, "InstallBase", ".." }.Concat(more).ToArray();
        }

        private static string Definition(string version, string rootUrl, string files, string attributes = "", string commands = "")
        {
            return $"<UpdateDefinition Version=\"1.0.0.0\"><Product Name=\"Other\" Version=\"9.0.0.0\" Platform=\"Any\" />" +
                $"<Product Name=\"Demo\" Version=\"{version}\" Platform=\"Any\" {attributes}><List RootUrl=\"{rootUrl}\">{files}</List>{commands}</Product></UpdateDefinition>";
        }

        private static string ExecuteFlags(UpdaterSetup setup)
        {
            return $"-execute -silent -appBase:{UpdaterSetup.Encode(setup.UpdaterFolder)} -installbase:{UpdaterSetup.Encode(setup.AppFolder)}";
        }

        private static void WriteScript(string file, string body)
        {
            File.WriteAllText(file, "#!/bin/sh\n" + body + "\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + file + "\"").WaitForExit();
        }

        [Fact]
        public void HasUpdatesExitsWith2OnlyForANewerServerVersionWithinMaxVersion()
        {
            using (var setup = new UpdaterSetup())
            {
                setup.WriteServerFile(Link, Definition("1.2.0.0", "", ""));
                string server = setup.StartHttpServer();
                setup.WriteSettings(Settings(server, "1.0.0.0"));
                Assert.Equal(2, setup.Run("-hasupdates", "-silent"));
                Assert.Equal(0, setup.Run("-hasupdates", "-silent", "-maxversion:1.1"));

                setup.WriteSettings(Settings(server, "1.2.0.0"));
                Assert.Equal(0, setup.Run("-hasupdates", "-silent"));
            }
        }

        [Fact]
        public void ExecuteInstallsChangedFilesExtractsZipRunsCommandsSavesVersionAndStartsTheExecutable()
        {
            using (var setup = new UpdaterSetup())
            {
                setup.WriteServerFile("files/same.txt", "same");
                setup.WriteServerFile("files/changed.txt", "new");
                setup.WriteServerFile("files/sub/added.txt", "added");
                using (ZipArchive zip = ZipFile.Open(Path.Combine(setup.ServerFolder, "files", "pack.zip"), ZipArchiveMode.Create))
                using (var writer = new StreamWriter(zip.CreateEntry("inner.txt").Open()))
                    writer.Write("zipped");
                File.WriteAllText(Path.Combine(setup.AppFolder, "same.txt"), "same");
                File.WriteAllText(Path.Combine(setup.AppFolder, "changed.txt"), "old");
                WriteScript(Path.Combine(setup.AppFolder, "hook.sh"), "echo \"$@\" >> \"$(dirname \"$0\")/hook.log\"");
                WriteScript(Path.Combine(setup.AppFolder, "app.sh"), "echo started > \"$(dirname \"$0\")/started.txt\"");
                string server = setup.StartHttpServer();
                string files = string.Concat(new[] { "same.txt", "changed.txt", "sub/added.txt" }.Select(f =>
                    $"<File Url=\"{f}\" ShaHash=\"{UpdaterSetup.Md5(Path.Combine(setup.ServerFolder, "files", f))}\" />")) + "<File Url=\"pack.zip\" Extract=\"true\" />";
                string commands = "<PreCommands><WaitProcess Name=\"holdapp\" State=\"Running\" Message=\"Close holdapp\" /><ShowMessage Text=\"Updating\" /><Execute File=\"hook.sh\" Arguments=\"pre {InstallBase}\" Wait=\"true\" /></PreCommands>" +
                    "<PostCommands><Execute File=\"hook.sh\" Arguments=\"post\" Wait=\"true\" /></PostCommands>";
                setup.WriteServerFile(Link, Definition("1.2.0.0", server + "/files", files, "", commands));
                setup.WriteSettings(Settings(server, "1.0.0.0", "ExecutableName", "app.sh"));
                string holder = Path.Combine(setup.Folder, "holdapp");
                File.Copy("/bin/sleep", holder);
                System.Diagnostics.Process.Start("chmod", "+x \"" + holder + "\"").WaitForExit();
                var held = System.Diagnostics.Process.Start(holder, "3");

                Assert.Equal(0, setup.Run(ExecuteFlags(setup)));
                Assert.True(held.HasExited, "the update did not wait for holdapp");

                Assert.Equal(new[] { "GET /" + Link, "GET /files/changed.txt", "GET /files/sub/added.txt", "GET /files/pack.zip" }, setup.HttpRequests);
                Assert.Equal("new", File.ReadAllText(Path.Combine(setup.AppFolder, "changed.txt")));
                Assert.Equal("added", File.ReadAllText(Path.Combine(setup.AppFolder, "sub", "added.txt")));
                Assert.Equal("zipped", File.ReadAllText(Path.Combine(setup.AppFolder, "inner.txt")));
                Assert.False(File.Exists(Path.Combine(setup.AppFolder, "pack.zip")));
                Assert.Equal(new[] { "pre " + setup.AppFolder + "/", "post" }, File.ReadAllLines(Path.Combine(setup.AppFolder, "hook.log")));
                Assert.Equal("1.2.0.0", setup.ReadSetting("Version"));
                for (int i = 0; i < 50 && !File.Exists(Path.Combine(setup.AppFolder, "started.txt")); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(Path.Combine(setup.AppFolder, "started.txt")), "the executable was not started");
            }
        }

        /// <summary>
        /// Version 1.2.0.0 over HTTP with changed.txt "new", where the program holds "old" at 1.0.0.0.
        /// </summary>
        private static void ServeChangedFile(UpdaterSetup setup, string attributes = "")
        {
            setup.WriteServerFile("files/changed.txt", "new");
            File.WriteAllText(Path.Combine(setup.AppFolder, "changed.txt"), "old");
            string server = setup.StartHttpServer();
            setup.WriteServerFile(Link, Definition("1.2.0.0", server + "/files", "<File Url=\"changed.txt\" />", attributes));
            setup.WriteSettings(Settings(server, "1.0.0.0"));
        }

        [Fact]
        public void ExecuteRefusesALightProductWithoutLicence()
        {
            using (var setup = new UpdaterSetup())
            {
                ServeChangedFile(setup, "Licensing=\"Light\"");

                setup.Run(ExecuteFlags(setup));

                Assert.Equal(new[] { "GET /" + Link }, setup.HttpRequests);
                Assert.Equal("old", File.ReadAllText(Path.Combine(setup.AppFolder, "changed.txt")));
                Assert.Equal("1.0.0.0", setup.ReadSetting("Version"));
                Assert.Contains("UpdateHandler.AllowUpdateOrThrow", setup.Trace);
            }
        }

        [Theory]
        [InlineData("folder")]
        [InlineData("tcp")]
        [InlineData("tcps")]
        public void ExecuteFetchesDefinitionAndFileFromAFolderOrRemotingServer(string kind)
        {
            using (var setup = new UpdaterSetup())
            {
                var data = new byte[40000];
                new Random(7).NextBytes(data);
                File.WriteAllBytes(Path.Combine(setup.ServerFolder, "data.bin"), data);
                setup.WriteServerFile(Link, Definition("1.2.0.0", "", "<File Url=\"data.bin\" />"));
                string server = kind == "folder" ? setup.ServerFolder : setup.StartStubServer(kind);
                setup.WriteSettings(Settings(server, "1.0.0.0"));

                Assert.Equal(0, setup.Run(ExecuteFlags(setup)));

                Assert.Equal(data, File.ReadAllBytes(Path.Combine(setup.AppFolder, "data.bin")));
                Assert.Equal("1.2.0.0", setup.ReadSetting("Version"));
            }
        }

        [Fact]
        public void WaitpidReplacesNoFileBeforeTheProgramHasEnded()
        {
            using (var setup = new UpdaterSetup())
            {
                ServeChangedFile(setup);
                var program = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sh", "-c \"sleep 8; cat changed.txt > seen.txt\"") { UseShellExecute = false, WorkingDirectory = setup.AppFolder });

                Assert.Equal(0, setup.Run("-waitpid:" + program.Id, "-silent"));

                Assert.True(program.HasExited, "the Updater ended before the program");
                Assert.Equal("old", File.ReadAllText(Path.Combine(setup.AppFolder, "seen.txt")).Trim());
                Assert.Equal("new", File.ReadAllText(Path.Combine(setup.AppFolder, "changed.txt")));
                Assert.Equal("1.2.0.0", setup.ReadSetting("Version"));
            }
        }

        [Fact]
        public void ExecuteInstallsAfterTheSettingsWereSaved()
        {
            using (var setup = new UpdaterSetup())
            {
                ServeChangedFile(setup);
                int exitCode;
                setup.RunInDomain(new[] { "-settings" }, "SettingsForm", nameof(SaveSettings), out exitCode);

                Assert.Equal(0, setup.Run(ExecuteFlags(setup)));

                Assert.Equal("new", File.ReadAllText(Path.Combine(setup.AppFolder, "changed.txt")));
                Assert.Equal("1.2.0.0", setup.ReadSetting("Version"));
            }
        }

        private static string SaveSettings(Form form)
        {
            ((Button)form.Controls.Find("saveCloseButton", true).Single()).PerformClick();
            return null;
        }

        [Fact]
        public void InfoShowsTheServerAndLocalVersion()
        {
            using (var setup = new UpdaterSetup())
            {
                setup.WriteServerFile(Link, Definition("1.2.0.0", "", ""));
                string server = setup.StartHttpServer();
                setup.WriteSettings(Settings(server, "1.0.0.0"));

                int exitCode;
                string text = setup.RunInDomain(new[] { "-info" }, "MessageBoxForm", nameof(ReadAndCloseMessageBox), out exitCode);

                Assert.Equal(0, exitCode);
                Assert.Contains("Product-Version: 1.2.0.0", text);
                Assert.Contains("Current-Version: 1.0.0.0", text);
            }
        }

        private static string ReadAndCloseMessageBox(Form box)
        {
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.Close();
            return text;
        }

        [Fact]
        public void SettingsFormSavesWhatItHoldsForTheNextRun()
        {
            using (var setup = new UpdaterSetup())
            {
                setup.WriteServerFile(Link, Definition("1.2.0.0", "", ""));
                string server = setup.StartHttpServer();
                File.WriteAllText(Path.Combine(setup.Folder, "server.txt"), server);

                int exitCode;
                setup.RunInDomain(new[] { "-settings" }, "SettingsForm", nameof(FillAndSaveSettings), out exitCode);

                Assert.Equal(0, exitCode);
                Assert.Equal("Demo", setup.ReadSetting("SoftwareName"));
                Assert.Equal("Specific", setup.ReadSetting("Authentification"));
                Assert.Equal(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("DOM\\anna")), setup.ReadSetting("CredentialUser"));
                Assert.Equal("8080", setup.ReadSetting("ProxyPort"));
                Assert.Equal(2, setup.Run("-hasupdates", "-silent"));
            }
        }

        private static string FillAndSaveSettings(Form form)
        {
            string server = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "server.txt"));
            Control Find(string name) => form.Controls.Find(name, true).Single();
            Find("updateServerTextBox").Text = server;
            Find("updateDefinitionLinkTextBox").Text = Link;
            Find("softwareNamTextBox").Text = "Demo";
            Find("versionTextBox").Text = "1.0.0.0";
            Find("installBaseTextBox").Text = "..";
            ((TabControl)Find("settingsTabControl")).SelectedIndex = 1;
            ((ComboBox)Find("authenticationComboBox")).SelectedItem = Enum.Parse(((ComboBox)Find("authenticationComboBox")).SelectedItem.GetType(), "Specific");
            Find("credentialUserTextBox").Text = "DOM\\anna";
            ((NumericUpDown)Find("proxyPortNumericUpDown")).Value = 8080;
            ((Button)Find("saveCloseButton")).PerformClick();
            return null;
        }

        [Fact]
        public void GeneratorWritesADefinitionThatHasUpdatesReads()
        {
            using (var setup = new UpdaterSetup())
            {
                setup.WriteServerFile("files/a.txt", "a");
                string server = setup.StartHttpServer();
                setup.WriteSettings(Settings(server, "1.0.0.0"));
                File.WriteAllText(Path.Combine(setup.Folder, "server.txt"), server);

                int exitCode;
                string status = setup.RunInDomain(new[] { "-generator" }, "GeneratorForm", nameof(FillAndGenerate), out exitCode);

                Assert.StartsWith("1 files written", status);
                Assert.Contains(UpdaterSetup.Md5(Path.Combine(setup.ServerFolder, "files", "a.txt")), File.ReadAllText(Path.Combine(setup.ServerFolder, Link)));
                Assert.Equal(2, setup.Run("-hasupdates", "-silent"));
            }
        }

        private static string FillAndGenerate(Form form)
        {
            string folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
            var inputs = form.Controls.OfType<TextBox>().ToList();
            inputs[0].Text = Path.Combine(folder, "server", "files");
            inputs[1].Text = "Demo";
            inputs[2].Text = "2.0.0.0";
            inputs[3].Text = File.ReadAllText(Path.Combine(folder, "server.txt")) + "/files";
            inputs[4].Text = Path.Combine(folder, "server", Link);
            form.Controls.OfType<Button>().Single(b => b.Text == "Generate").PerformClick();
            string status = form.Controls.OfType<Label>().Last().Text;
            form.Close();
            return status;
        }
    }
}
