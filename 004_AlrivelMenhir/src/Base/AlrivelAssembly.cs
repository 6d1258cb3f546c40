/*
 * Defines assembly-level attributes that carry metadata: a platform kind, a product id and name, a
 * main and sub folder, and a release number. Each is read-only after construction and can appear
 * only once per assembly. The release attribute accepts either a dotted string or four numbers,
 * and can turn itself back into a Version or a dotted string.
 */
using System;
using Alrivel.Menhir.Env;

namespace Alrivel.Menhir.Base
{
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public sealed class AlrivelAssemblyPlatformAttribute : Attribute
    {
        public AlrivelAssemblyPlatformAttribute(PlatformKind platform)
        {
            Platform = platform;
        }

        public PlatformKind Platform { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public sealed class AlrivelAssemblyProductAttribute : Attribute
    {
        public AlrivelAssemblyProductAttribute(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
    public sealed class AlrivelAssemblySettingsAttribute : Attribute
    {
        public AlrivelAssemblySettingsAttribute(string mainFolder, string subFolder)
        {
            MainFolder = mainFolder;
            SubFolder = subFolder;
        }

        public string MainFolder { get; private set; }
        public string SubFolder { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
    public sealed class AlrivelAssemblyReleaseAttribute : Attribute
    {
        public AlrivelAssemblyReleaseAttribute(string version)
        {
            var parts = version.Split('.');
            Major = UInt16.Parse(parts[0]);
            Minor = UInt16.Parse(parts[1]);
            Build = UInt16.Parse(parts[2]);
            Revision = UInt16.Parse(parts[3]);
        }

        public AlrivelAssemblyReleaseAttribute(UInt16 major, UInt16 minor, UInt16 build, UInt16 revision)
        {
            Major = major;
            Minor = minor;
            Build = build;
            Revision = revision;
        }

        public UInt16 Major { get; private set; }
        public UInt16 Minor { get; private set; }
        public UInt16 Build { get; private set; }
        public UInt16 Revision { get; private set; }

        public Version ToVersion()
        {
            return new Version(Major, Minor, Build, Revision);
        }

        public override string ToString()
        {
            // Produces the same dotted form that the string constructor parses, so the two
            // round-trip.
            return Major + "." + Minor + "." + Build + "." + Revision;
        }
    }
}
