using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Log;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Menhir.Tests
{
    public class IoLogTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "menhir-io-" + Guid.NewGuid().ToString("N"));

        public IoLogTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void ZipCreatedIsExtractedAgain()
        {
            var source = Path.Combine(_dir, "source");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "a.txt"), "alpha");
            File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "beta");
            var zip = Path.Combine(_dir, "files.zip");

            SharpZipArchiveFile.Create(source, zip);
            SharpZipArchiveFile.ExtractAll(zip, null, null, Path.Combine(_dir, "sharp"));
            DotNetZipArchiveFile.ExtractAll(zip, Path.Combine(_dir, "dotnet"));

            foreach (var target in new[] { "sharp", "dotnet" })
            {
                Assert.Equal("alpha", File.ReadAllText(Path.Combine(_dir, target, "a.txt")));
                Assert.Equal("beta", File.ReadAllText(Path.Combine(_dir, target, "sub", "b.txt")));
            }

            File.WriteAllText(Path.Combine(source, "sub", "a.txt"), "other");
            var single = Path.Combine(_dir, "single.zip");
            SharpZipArchiveFile.Create(Path.Combine(source, "a.txt"), single);
            using (var archive = new ZipFile(single))
            {
                Assert.Equal(new[] { "a.txt" }, archive.Cast<ZipEntry>().Select(x => x.Name));
            }
        }

        [Fact]
        public void ZipDirectoryEntryIsExtractedWithItsFiles()
        {
            var zip = Path.Combine(_dir, "docs.zip");
            using (var stream = new ZipOutputStream(File.Create(zip)))
            {
                stream.PutNextEntry(new ZipEntry("docs/"));
                stream.PutNextEntry(new ZipEntry("docs/a.txt"));
                var bytes = Encoding.UTF8.GetBytes("alpha");
                stream.Write(bytes, 0, bytes.Length);
            }

            using (var file = new DotNetZipArchiveFile(zip))
            {
                file.Extract("docs/", Path.Combine(_dir, "docs"));
                file.Remove("docs/a.txt");
                Assert.False(file.Contains("docs/a.txt"));
                Assert.True(file.Contains("docs/"));
            }

            Assert.Equal("alpha", File.ReadAllText(Path.Combine(_dir, "docs", "a.txt")));
        }

        [Fact]
        public void LiveProtocolKeepsMessageWhenInformerRemovesItself()
        {
            using (var live = new LiveTraceProtocol())
            {
                Action<string> once = null;
                once = message => live.RemoveInformer(once);
                live.AddInformer(once);

                Trace.WriteLine("informer gone");

                Assert.Contains("informer gone", live.Protocol);
            }
        }

        [Fact]
        public void LiveProtocolIsReadWhileAnotherThreadTraces()
        {
            using (var live = new LiveTraceProtocol())
            {
                var tracing = Task.Run(() => { for (int i = 0; i < 20000; i++) Trace.WriteLine("line " + i); });
                while (!tracing.IsCompleted)
                    foreach (string line in live.Protocol) { }
                tracing.Wait();

                Assert.Contains("line 19999", live.Protocol);
            }
        }

        [Fact]
        public void FileLogListenerWritesActiveCategoriesUnderItsFolder()
        {
            var listener = new TextLogTraceListener(_dir, TraceLog.TraceCategory.Warning, TraceLog.TraceCategory.Error);
            Trace.Listeners.Add(listener);
            try
            {
                TraceLog.Warning("disk almost full");
                TraceLog.Information("not for this log");
            }
            finally
            {
                Trace.Listeners.Remove(listener);
                listener.Close();
            }

            var file = Path.Combine(_dir, DateTime.Today.ToString("yyyy.MM"), "Log_" + DateTime.Today.ToString("yyyyMMdd") + "_1.log");
            Assert.Equal(file, listener.FullLogFileName);
            var text = File.ReadAllText(file);
            Assert.Contains("disk almost full", text);
            Assert.DoesNotContain("not for this log", text);
        }

        [Fact]
        public void ConsoleListenerLeavesOutInactiveCategoriesThatHaveAColour()
        {
            var listener = new ColoredConsoleTraceListener(TraceLog.TraceCategory.Error);
            listener.ColorCategory["Warning"] = ConsoleColor.Cyan;
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                listener.Write("disk almost full", "Warning");
                listener.Write("disk failed", "Error");
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Equal("disk failed", output.ToString());
        }
    }
}
