using System;
using Alrivel.Menhir.Utils;
using Xunit;

namespace Menhir.Tests
{
    public class CommandLineTests
    {
        [Fact]
        public void FlagsAndValuesAreParsedAndWrittenBack()
        {
            var path = @"C:\Program Files\Alrivel";
            var cmd = new CommandLineParameter(new[] { "-silent", "plain", "-delay:5", "-appBase:" + CommandLineParameter.EncodeValue(path), "-waitpid:12,13" });

            Assert.Equal(4, cmd.Count);
            Assert.True(cmd.HasFlag("SILENT"));
            Assert.False(cmd.HasFlagValue("silent"));
            Assert.False(cmd.HasFlag("plain"));
            Assert.Equal(5, cmd.GetFlagValue<int>("delay"));
            Assert.Equal("12,13", cmd.GetFlagValue("waitpid"));
            Assert.DoesNotContain(" ", cmd.GetFlagValue("appBase"));
            Assert.Equal(path, cmd.GetFlagValue("appBase", false, true));
            Assert.Null(cmd.GetFlagValue("missing", false, true));
            Assert.Throws<ArgumentException>(() => cmd.GetFlagValue("missing", true, false));

            cmd.SetFlagValue("waitpid", "99");
            Assert.Equal("-silent -delay:5 -waitpid:99", cmd.ToString("appBase"));
            Assert.Equal("-silent", cmd.ToString("delay", "APPBASE", "waitpid"));
        }
    }
}
