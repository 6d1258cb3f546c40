/*
 * Extension name constants plus comparison, detection and removal of file extensions on plain
 * strings. Comparison ignores case, surrounding whitespace and leading dots, so constants written
 * with or without a dot compare equal.
 */
using System;
using System.IO;

namespace Alrivel.Menhir.Base
{
    public static class FileExtension
    {
        /// <summary>
        /// The first five constants carry a leading dot and the rest do not; IsSame treats both
        /// forms alike.
        /// </summary>
        public static class Names
        {
            public const string Zip = ".zip";
            public const string Cfgx = ".cfgx";
            public const string Csv = ".csv";
            public const string Xml = ".xml";
            public const string Tmp = ".tmp";
            public const string Pdf = @"pdf";
            public const string Txt = @"txt";
            public const string Rtf = @"rtf";
            public const string Htm = @"htm";
            public const string Html = @"html";
            public const string Doc = @"doc";
            public const string Docx = @"docx";
            public const string Xls = @"xls";
            public const string Xlsx = @"xlsx";
            public const string Ppt = @"ppt";
            public const string Pptx = @"pptx";
            public const string Gif = @"gif";
            public const string Jpg = @"jpg";
            public const string Jpeg = @"jpeg";
            public const string Bmp = @"bmp";
            public const string Png = @"png";
            public const string Wmf = @"wmf";
        }

        public static bool HasSame(string filePath, string extension)
        {
            return IsSame(Path.GetExtension(filePath), extension);
        }

        public static bool HasSame(FileInfo fileInfo, string extension)
        {
            return IsSame(fileInfo.Extension, extension);
        }

        public static bool IsSame(string extension1, string extension2)
        {
            // If either side is null or empty, they are equal only when identical, so null and ""
            // differ.
            if (string.IsNullOrEmpty(extension1) || string.IsNullOrEmpty(extension2))
            {
                return (extension1 == extension2);
            }
            // ".PDF " and "pdf" both reduce to "pdf" and match. ToLower uses the current culture.
            return (extension1.Trim().TrimStart(new char[] { '.' }).ToLower() == extension2.Trim().TrimStart(new char[] { '.' }).ToLower());
        }

        public static bool HasAny(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            int length = value.LastIndexOf('.');
            // Needs a last dot followed by at least one non-blank character, so "file." is false.
            // Separators are not considered: "dir.v1/file" counts as having one.
            return (length < 0) ? false : (value.Substring(length).Trim().Length > 1);
        }

        public static string Cut(string filename)
        {
            if (filename != null)
            {
                // Searching for separators too stops a dot in a folder name from being cut:
                // "a.b/c" is returned unchanged.
                int idx = filename.LastIndexOfAny(new char[] { '.', '\\', '/' });
                // The idx > 0 test keeps a name that begins with a dot, such as ".config", whole;
                // "report.pdf" becomes "report".
                if ((idx > 0) && (filename[idx] == '.')) return filename.Substring(0, idx);
            }
            return filename;
        }
    }
}
