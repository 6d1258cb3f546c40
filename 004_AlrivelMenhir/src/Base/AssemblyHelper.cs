using System;
using System.IO;
using System.Reflection;
using Alrivel.Menhir.Env;

namespace Alrivel.Menhir.Base
{
    /// <summary>
    /// Reads the attributes of the running program's assembly and the folders derived from them.
    /// </summary>
    public static class AssemblyHelper
    {
        /// <summary>
        /// The program's entry assembly; the calling assembly where there is none (a test host, a
        /// library loaded by native code).
        /// </summary>
        public static Assembly PeakAssembly
        {
            get { return Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly(); }
        }

        public static string GetTitle()
        {
            return GetAttribute<AssemblyTitleAttribute>()?.Title;
        }

        public static string GetCompany()
        {
            return GetAttribute<AssemblyCompanyAttribute>()?.Company;
        }

        public static string GetProduct()
        {
            return GetAttribute<AssemblyProductAttribute>()?.Product;
        }

        public static string GetDescription()
        {
            return GetAttribute<AssemblyDescriptionAttribute>()?.Description;
        }

        public static string GetVersion()
        {
            return PeakAssembly.GetName().Version.ToString();
        }

        /// <summary>
        /// The product name of the AlrivelAssemblyProduct attribute, null without one.
        /// </summary>
        public static string GetAlrivelProductName()
        {
            return GetAttribute<AlrivelAssemblyProductAttribute>()?.Name;
        }

        /// <summary>
        /// The platform of the AlrivelAssemblyPlatform attribute, null without one.
        /// </summary>
        public static PlatformKind? GetAlrivelPlatform()
        {
            return GetAttribute<AlrivelAssemblyPlatformAttribute>()?.Platform;
        }

        /// <summary>
        /// The program's folder under the common application data.
        /// </summary>
        public static string GetCommonAppPath(bool create)
        {
            return GetAppDataPath(Environment.SpecialFolder.CommonApplicationData, create);
        }

        /// <summary>
        /// The program's folder under the given special folder: the main and sub folder of the
        /// AlrivelAssemblySettings attribute, else the company and product names.
        /// </summary>
        public static string GetAppDataPath(Environment.SpecialFolder folder, bool create)
        {
            var settings = GetAttribute<AlrivelAssemblySettingsAttribute>();
            string path = settings != null
                ? Path.Combine(Environment.GetFolderPath(folder), settings.MainFolder, settings.SubFolder)
                : Path.Combine(Environment.GetFolderPath(folder), GetCompany() ?? string.Empty, GetProduct() ?? string.Empty);
            if (create && !Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }

        private static T GetAttribute<T>() where T : Attribute
        {
            return (T)Attribute.GetCustomAttribute(PeakAssembly, typeof(T), false);
        }
    }
}
