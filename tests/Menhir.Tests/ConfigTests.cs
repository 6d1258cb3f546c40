using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Alrivel.Menhir.Config;
using Xunit;

namespace Menhir.Tests
{
    public class ConfigTests
    {
        public class SampleSettings : XmlSettingsBase
        {
            public SampleSettings() : base("Sample") { }

            [UserScopedSetting, DefaultSettingValue("7")]
            public int Count { get; set; }

            [UserScopedSetting]
            public DayOfWeek Day { get; set; }

            [UserScopedSetting, CdataSetting]
            public string Url { get; set; }

            [UserScopedSetting, Base64EncodedSetting]
            public string Data { get; set; }

            [UserScopedSetting, ObjectSerializedSetting]
            public Dictionary<string, int> Book { get; set; }

            [ApplicationScopedSetting, DefaultSettingValue("True")]
            public bool Enabled { get; set; }
        }

        [Fact]
        public void SettingsOfEachKindAreSavedAndLoaded()
        {
            string folder = Path.Combine(Path.GetTempPath(), "menhir-config-" + Guid.NewGuid().ToString("N"));
            string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "user"));
            try
            {
                var settings = new SampleSettings();
                settings.Load();
                Assert.Equal(7, settings.Count);
                Assert.True(settings.Enabled);

                settings.Count = 42;
                settings.Day = DayOfWeek.Friday;
                settings.Url = "http://example.test/a?b=1&c=<2>";
                settings.Data = "<Data a=\"1\"/>";
                settings.Book = new Dictionary<string, int> { { "width", 640 } };
                settings.Enabled = false;
                string applicationFile = Path.Combine(folder, "app", "Sample.cfgx");
                settings.Save(applicationFile);

                var loaded = new SampleSettings();
                loaded.Load();
                Assert.Equal(42, loaded.Count);
                Assert.Equal(DayOfWeek.Friday, loaded.Day);
                Assert.Equal(settings.Url, loaded.Url);
                Assert.Equal(settings.Data, loaded.Data);
                Assert.Equal(640, loaded.Book["width"]);

                string userText = File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "user"), "*.cfgx", SearchOption.AllDirectories).Single());
                Assert.Contains("<Url><![CDATA[http://example.test/a?b=1&c=<2>]]></Url>", userText);
                Assert.DoesNotContain("Data a=", userText);
                Assert.DoesNotContain("Enabled", userText);
                Assert.Contains("<Enabled>False</Enabled>", File.ReadAllText(applicationFile));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

#pragma warning disable 618
        [Fact]
        public void ProviderKeepsATextSettingWithMarkupCharacters()
        {
            string folder = Path.Combine(Path.GetTempPath(), "menhir-provider-" + Guid.NewGuid().ToString("N"));
            XmlSettingsProvider.Evaluator = (type, proposal) => type == XmlSettingsProvider.EvaluationType.UserScopeFilePath ? folder : proposal;
            try
            {
                var property = new SettingsProperty("Title") { PropertyType = typeof(string), SerializeAs = SettingsSerializeAs.String, DefaultValue = string.Empty };
                var context = new SettingsContext { { "SettingsKey", "Sample" } };
                new XmlSettingsProvider().SetPropertyValues(context, new SettingsPropertyValueCollection { new SettingsPropertyValue(property) { PropertyValue = "Tom & Jerry <3>" } });

                var read = new XmlSettingsProvider().GetPropertyValues(context, new SettingsPropertyCollection { property });
                Assert.Equal("Tom & Jerry <3>", read["Title"].PropertyValue);
            }
            finally
            {
                XmlSettingsProvider.Evaluator = null;
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
#pragma warning restore 618
    }
}
