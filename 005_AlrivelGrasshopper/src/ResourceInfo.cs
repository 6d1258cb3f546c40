/*
 * Classifies resource files by extension and carries one file's path, type and handler. Assigning
 * File recomputes Type through EvalResourceType, and IsProjectRoot and IsResource derive from that
 * type. CreateHandler maps a type to a handler instance, and the localization helpers strip a
 * culture segment from .resx names to find the neutral base file.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Alrivel.Grasshopper
{
    public enum ResourceType
    {
        None = 0,
        GhProject,
        DotNetProject,
        DotNetResxFile,
        JavaPropertyFile,
        TmxFile
    }

    /// <summary>
    /// As a struct it is copied on assignment, so setting File on a copy leaves the original's File
    /// and Type unchanged.
    /// </summary>
    public struct ResourceInfo
    {
        private String _file;

        public String File
        {
            get
            {
                return _file;
            }
            set
            {
                _file = value;
                // Any Type set earlier is overwritten; setting Type afterwards keeps the explicit
                // value.
                Type = EvalResourceType(_file);
            }
        }
        public ResourceType Type { get; set; }
        public ResourceHandlerBase Handler { get; set; }
        public bool IsProjectRoot 
        { 
            get 
            { 
                return !String.IsNullOrEmpty(_file) &&
                    (Type == ResourceType.DotNetProject || Type == ResourceType.GhProject); 
            } 
        }
        public bool IsSingleRoot { get; set; }
        public bool IsResource 
        { 
            get 
            {
                return !String.IsNullOrEmpty(_file) &&
                    (Type == ResourceType.DotNetResxFile ||
                     Type == ResourceType.JavaPropertyFile ||
                     Type == ResourceType.DotNetResxFile);
            }
        }

        /// <summary>
        /// Only .NET projects and .resx files get a handler; every other type returns null, so
        /// callers must check.
        /// </summary>
        public static ResourceHandlerBase CreateHandler(ResourceType type)
        {
            if (type == ResourceType.DotNetProject)
            {
                return new DotNetProjectResourceHandler();
            }
            else if (type == ResourceType.DotNetResxFile)
            {
                return new DotNetResourceHandler();
            }
            else
            {
                return null;
            }
        }

        public static string CreateLocalizationRegex(ResourceType type)
        {
            if (type == ResourceType.DotNetResxFile)
            {
                return @"\.(.{2,5})\.resx$";
            }

            return null;
        }

        /// <summary>
        /// False when no localized segment is found, because the base then equals the file itself,
        /// and false when the neutral file does not exist on disk.
        /// </summary>
        public static bool HasLocalizedBaseFile(String file)
        {
            String localizedBase = GetLocalizedBaseFile(file);
            return System.IO.File.Exists(localizedBase) && localizedBase != file;
        }

        /// <summary>
        /// For C:\res\Strings.de.resx, the name match .de.resx starts at 7, and idx = 7 + 22 - 15 =
        /// 14 keeps C:\res\Strings. The tail after the match is empty and .resx is appended, giving
        /// C:\res\Strings.resx. Non-.resx files and names without such a segment are returned
        /// unchanged.
        /// </summary>
        public static String GetLocalizedBaseFile(String file)
	    {
            string regex = CreateLocalizationRegex(EvalResourceType(file));
            if (regex != null)
            {
                var match = Regex.Match(Path.GetFileName(file), regex);
                if (match != null && match.Success && match.Captures.Count == 1)
	            {
                    // Moves the match index from the file name into the full path, adding the
                    // length of everything before the file name.
                    int idx = match.Index + file.Length - Path.GetFileName(file).Length;
                    var dotResx = file.Substring(0, idx);
                    dotResx += file.Substring(idx + match.Length);

                    return dotResx + Path.GetExtension(file);
		        }
	        }
            
            return file;
	    }

        /// <summary>
        /// Comparison is exact and case-sensitive, so .RESX yields None.
        /// </summary>
        public static ResourceType EvalResourceType(String file)
        {
            String ext = Path.GetExtension(file);

            if (ext == ".ghproj")
            {
                return ResourceType.GhProject;
            }
            else if (ext == ".csproj" || ext == ".vbproj")
            {
                return ResourceType.DotNetProject;
            }
            else if (ext == ".resx")
            {
                return ResourceType.DotNetResxFile;
            }
            else if (ext == ".properties")
            {
                return ResourceType.JavaPropertyFile;
            }
            else if (ext == ".tmx")
            {
                return ResourceType.TmxFile;
            }
            else
            {
                return ResourceType.None;
            }
        }
    }
}
