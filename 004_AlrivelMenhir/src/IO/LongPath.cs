/*
 * Adds long-path support: IsTooLong decides from a path's length and its "\\?\" prefix whether it
 * exceeds the legacy limit, and ConvertToLong prefixes such paths with "\\?\" or, for network
 * paths, "\\?\UNC\". The File and Directory wrappers pass every path argument through
 * ConvertToLong before calling System.IO. The splitting and combining helpers work on strings
 * alone, without System.IO.Path methods, and use '\' (plus '/' when splitting). Instance methods
 * read no state, so any instance works.
 */
using System;
using System.IO;
using System.Linq;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.IO {
    public class LongPath {
        /// <summary>
        /// Bounds prefixed paths in IsTooLong; LegacyMaxPathLength is the limit for unprefixed
        /// paths.
        /// </summary>
        public const int MaxPathLength = 32767;
        public const int LegacyMaxDirectoryLength = 240;
        public const int LegacyMaxPathLength = 260;
        public const int LegacyMaxWinExplorerFileName = 240;
        /// <summary>
        /// Budget for a file name, extension included, in CropName.
        /// </summary>
        public const int LegacyMaxDotNetFileName = 192;

        public const string UncPrefix = @"\\";
        /// <summary>
        /// "\\?\" marks a long local path; LongPathUncPrefix expands it to "\\?\UNC\".
        /// </summary>
        public const string LongPathPrefix = UncPrefix + @"?\";
        public const string LongPathUncPrefix = LongPathPrefix + @"UNC\";

        /// <summary>
        /// 测试路径是否过长。
        /// </summary>
        public static bool IsTooLong(string path) {
            if (path == null) {
                return false;
            }
            // Anything shorter than 260 characters passes, prefix or not.
            if (path.Length < LegacyMaxPathLength) {
                return false;
            }
            // Prefixed paths may run up to 32766 characters; an unprefixed path of 260 or more is
            // too long, so a 300-character "C:\..." returns true but its "\\?\" form returns
            // false.
            if (path.StartsWith(LongPathPrefix)) {
                if (path.Length < MaxPathLength) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 通过异常测试路径是否过长。
        /// </summary>
        public static bool IsTooLongByException(string path) {
            try {
                // The FileInfo constructor validates the path and throws PathTooLongException when
                // the runtime rejects its length; other exceptions, such as for invalid
                // characters, propagate.
                new FileInfo(path);
                return false;
            }
            catch (PathTooLongException) {
                return true;
            }
        }

        /// <summary>
        /// 完成名称中间裁剪。
        /// </summary>
        public static string CropName(string fullName) {
            string path;
            return CropName(fullName, out path);
        }

        /// <summary>
        /// 完成名称中间裁剪。
        /// </summary>
        public static string CropName(string fullName, out string path) {
            string fileName = fullName;
            path = null;
            {
                // Splits at the last platform separator; without one, path stays null and the
                // whole input is the name.
                int index = fullName.LastIndexOf(Path.DirectorySeparatorChar);
                if (index != -1) {
                    path = fullName.Substring(0, index);
                    fileName = fullName.Substring(index + 1);
                }
            }
            string extension = String.Empty;
            {
                // The extension runs from the last dot and includes it; without a dot it is "".
                int index = fileName.LastIndexOf('.');
                if (index != -1) {
                    extension = fileName.Substring(index);
                }
            }
            // StringHelper.Crop gets the base name and a budget of 192 minus the extension length,
            // so ".txt" leaves 188 for the base. Only the name is returned; the directory comes
            // back through path.
            return StringHelper.Crop(fileName.Substring(0, fileName.Length - extension.Length), LegacyMaxDotNetFileName - extension.Length, false) + extension;
        }

        /// <summary>
        /// 转换路径到长名称。
        /// </summary>
        public static string ConvertToLong(string path) {
            if (String.IsNullOrEmpty(path)) {
                return path;
            }

            // Short paths are returned untouched, so the prefix is added only when needed.
            if (!IsTooLong(path)) {
                return path;
            }

            // Already converted?
            if (path.StartsWith(LongPathPrefix)) {
                // Prefixed paths under 32767 characters already returned above; this catches
                // longer prefixed ones.
                return path;
            }

            // "\\srv\share\f" becomes "\\?\UNC\srv\share\f"; Trim strips the leading "\\", and any
            // trailing separator, before the prefix is added.
            if (path.StartsWith(UncPrefix)) {
                // Need to convert to "\\?\UNC\" syntax
                return LongPathUncPrefix + path.Trim(Path.DirectorySeparatorChar);
            }

            // Local paths just gain the prefix, e.g. "C:\deep\..." becomes "\\?\C:\deep\...".
            return LongPathPrefix + path;
        }

        /// <summary>
        /// 支持超长路径的移动文件。
        /// </summary>
        public static void FileMoveLongPath(string source, string target) {
            // Identical strings (ordinal, case-sensitive) skip the move; otherwise each path is
            // converted on its own, so only a long one gets the prefix.
            if (source == target) {
                return;
            }
            File.Move(ConvertToLong(source), ConvertToLong(target));
        }

        /// <summary>
        /// 支持超长路径的路径存在判断。
        /// </summary>
        public bool FileExist(string path) {
            return File.Exists(ConvertToLong(path));
        }

        /// <summary>
        /// 支持超长路径的移动文件。
        /// </summary>
        public void FileMove(string source, string target) {
            // Unlike FileMoveLongPath, this does no equality check before moving.
            File.Move(ConvertToLong(source), ConvertToLong(target));
        }

        /// <summary>
        /// 支持超长路径的复制文件。
        /// </summary>
        public void FileCopy(string source, string target, bool overwrite = false) {
            File.Copy(ConvertToLong(source), ConvertToLong(target), overwrite);
        }

        /// <summary>
        /// 支持超长路径的删除文件。
        /// </summary>
        public void FileDelete(string path) {
            File.Delete(ConvertToLong(path));
        }

        /// <summary>
        /// 支持超长路径的路径存在判断。
        /// </summary>
        public bool DirectoryExist(string path) {
            return Directory.Exists(ConvertToLong(path));
        }

        /// <summary>
        /// 支持超长路径的移动文件夹。
        /// </summary>
        public void DirectoryMove(string source, string target) {
            Directory.Move(ConvertToLong(source), ConvertToLong(target));
        }

        /// <summary>
        /// 支持超长路径的删除文件夹。
        /// </summary>
        public void DirectoryDelete(string path, bool recursive = false) {
            Directory.Delete(ConvertToLong(path), recursive);
        }

        /// <summary>
        /// 支持超长路径的获取文件夹名称。
        /// </summary>
        public static string GetDirectoryPath(string path) {
            if (!String.IsNullOrEmpty(path)) {
                // Cuts at the last '\' or '/': "a\b/c.txt" gives "a\b"; with no separator the
                // result is "", and null or empty input is returned unchanged.
                int lastIndexOf = path.LastIndexOfAny(new[] { '\\', '/' });
                if (lastIndexOf != -1) {
                    return path.Substring(0, lastIndexOf);
                }
                return String.Empty;
            }
            return path;
        }

        /// <summary>
        /// 支持超长路径的获取短文件名称。
        /// </summary>
        public static string GetFileNameWithoutExtension(string path) {
            if (!String.IsNullOrEmpty(path)) {
                // One scan for the last '.' or separator, so a dot inside a folder name is
                // ignored: "dir.v1\file" gives "file".
                int lastDot = path.LastIndexOfAny(new[] { '.', '\\', '/' });
                if (lastDot != -1) {
                    if (path[lastDot] != '.') {
                        return path.Substring(lastDot + 1);
                    }
                    // When a dot was found, the name starts after the nearest separator before it:
                    // "C:\a\f.tar.gz" gives "f.tar".
                    int frontSeparator = path.LastIndexOfAny(new[] { '\\', '/' }, lastDot);
                    if (frontSeparator != -1) {
                        return path.Substring(frontSeparator + 1, lastDot - frontSeparator - 1);
                    }
                    // Without a separator the name is everything before the dot: "name.txt" gives
                    // "name".
                    return path.Substring(0, lastDot);
                }
            }
            return path;
        }

        /// <summary>
        /// 支持超长路径的获取文件扩展名称。
        /// </summary>
        public static string GetFileExtension(string path) {
            if (!String.IsNullOrEmpty(path)) {
                int lastDot = path.LastIndexOfAny(new[] { '.', '\\', '/' });
                // An extension exists only when the last such character is a dot: "f.tar.gz" gives
                // ".gz", while "dir.v1\file" gives "".
                if (lastDot != -1 && path[lastDot] == '.') {
                    return path.Substring(lastDot);
                }
                return String.Empty;
            }
            return path;
        }

        /// <summary>
        /// 支持超长路径的路径合并。
        /// </summary>
        public static String PathCombine(params String[] pathes) {
            if (pathes == null || pathes.Length == 0) {
                return null;
            }
            // Null and empty parts are dropped first; if none remain the result is "".
            pathes = pathes.Where(p => !String.IsNullOrEmpty(p)).ToArray();
            for (int i = 0; i < pathes.Length; ++i) {
                if (pathes[i] != null) {
                    if (i == 0) {
                        // The first part keeps its leading backslashes so a root or "\\srv"
                        // survives; later parts are trimmed at both ends and joined with one '\':
                        // ("C:\a\", "\b\", "c") gives "C:\a\b\c". Only '\' is trimmed, never '/'.
                        pathes[i] = pathes[i].TrimEnd('\\');
                    }
                    else {
                        pathes[i] = pathes[i].Trim('\\');
                    }
                }
            }
            return String.Join(@"\", pathes);
        }
    }
}
