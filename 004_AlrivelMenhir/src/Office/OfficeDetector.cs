using System;
using Microsoft.Win32;
using Alrivel.Menhir.Env;

namespace Alrivel.Menhir.Office
{
    /// <summary>
    /// Finds the bitness of the installed Microsoft Office from the registry: the Click-to-Run
    /// platform, else the Outlook bitness of the installed versions. None when no Office is found.
    /// </summary>
    public class OfficeDetector
    {
        private const string ClickToRunSubPath = @"SOFTWARE\Microsoft\Office\ClickToRun\Configuration";
        private const string OfficeSubPath = @"SOFTWARE\Microsoft\Office";

        public PlatformKind Detect()
        {
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                using (var hive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                {
                    var platform = ToPlatform(ReadValue(hive, ClickToRunSubPath, "Platform"));
                    if (platform != PlatformKind.None)
                        return platform;

                    using (var office = hive.OpenSubKey(OfficeSubPath))
                    {
                        if (office == null)
                            continue;

                        foreach (var version in office.GetSubKeyNames())
                        {
                            platform = ToPlatform(ReadValue(office, version + @"\Outlook", "Bitness"));
                            if (platform != PlatformKind.None)
                                return platform;
                        }
                    }
                }
            }
            return PlatformKind.None;
        }

        private static string ReadValue(RegistryKey root, string subPath, string name)
        {
            using (var key = root.OpenSubKey(subPath))
                return key?.GetValue(name) as string;
        }

        private static PlatformKind ToPlatform(string value)
        {
            if (string.Equals(value, "x64", StringComparison.OrdinalIgnoreCase))
                return PlatformKind.X64;
            if (string.Equals(value, "x86", StringComparison.OrdinalIgnoreCase))
                return PlatformKind.X86;
            return PlatformKind.None;
        }
    }
}
