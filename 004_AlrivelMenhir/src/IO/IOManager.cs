/*
 * Provides static path and file helpers: normalizing and comparing paths in platform ("Drive") or
 * '/' ("Web") form, combining and splitting them, hashing files, copying, moving and
 * force-deleting folder trees, and detecting files that other processes hold open. Comparisons go
 * through NormalizePath, which trims the path, unifies its separators and gives folders a trailing
 * separator, so EqualPath and StartWithPath compare like forms. When no PathType is given,
 * AnalyzePathType picks one from the separator counts. The delete helpers clear read-only flags
 * through AttributeManager and run inside Tryer. ForceMoveDirectory falls back to CopyDirectory
 * followed by ForceDeleteDirectory when the source and target roots differ.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Security;
using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.IO {
    public static class IOManager {

        /// <summary>
        /// Shared Latin-1 encoding, looked up once by its "iso-8859-1" name when the type
        /// initializes.
        /// </summary>
        public static readonly Encoding Latin1Encoding = Encoding.GetEncoding("iso-8859-1");

        /// <summary>
        /// Separator for PathType.Web paths; in Drive paths NormalizePathSeparator rewrites it to
        /// the platform separator.
        /// </summary>
        public static char WebDirectorySeparatorChar = '/';
        public static char[] DirectorySeparatorChars = new char[] { Path.DirectorySeparatorChar, WebDirectorySeparatorChar };

        /// <summary>
        /// Rejected or stripped in single file names, so both separators are included;
        /// IllegalPathCharacters keeps '/' and '\' so whole paths survive, and
        /// IllegalDrivePathCharacters also allows ':' for drive letters.
        /// </summary>
        public static char[] IllegalFileCharacters = new char[] { '/', '\\', ':', '?', '*', '"', '<', '>', '|' };
        public static char[] IllegalPathCharacters = new char[] { ':', '?', '*', '"', '<', '>', '|' };
        public static char[] IllegalDrivePathCharacters = new char[] { '?', '*', '"', '<', '>', '|' };
        /// <summary>
        /// StripUnwantedDirectoryChars trims these from both ends of a folder name.
        /// </summary>
        public static char[] UnwantedDirectoryCharacters = new char[] { '.' };

        #region PathExists

        /// <summary>
        /// 确认指定的路径指向一个存在的文件或文件夹。
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool PathExists(string path) {
            // An existing directory or an existing file both make the path count as existing.
            if (Directory.Exists(path)) {
                return true;
            }
            if (File.Exists(path)) {
                return true;
            }
            return false;
        }

        #endregion

        #region EnsureTempPath

        /// <summary>
        /// 确认一个临时目录。
        /// </summary>
        /// <param name="folders">临时目录下子文件夹的相对路径",分割,null表示定位到临时目录</param>
        /// <returns></returns>
        public static string EnsureTempPath(params string[] folders) {
            // Null means no subfolder; otherwise the parts are joined with the platform separator,
            // e.g. ("cache","img") gives "cache\img" where that separator is '\'. Calling with no
            // arguments passes an empty array, which joins to "" and also resolves to the product
            // folder itself.
            string subPath = folders == null ? String.Empty : String.Join(Path.DirectorySeparatorChar.ToString(), folders);
            // The root is the system temp folder plus the product name from AssemblyHelper;
            // PathCombine skips an empty subPath.
            string tempPath = PathCombine(Path.GetTempPath(), AssemblyHelper.GetProduct(), subPath);
            // Creates missing intermediate folders too, so callers can write into the returned
            // path at once.
            EnsureDirectoryExists(tempPath);
            return tempPath;
        }

        #endregion

        #region TryCleanTempPath

        public static void TryCleanTempPath() {
            // EnsureTempPath() first creates the product temp folder if it is missing; the folder
            // is then deleted with all its content, with suppressIoExceptions passed as true.
            ForceDeleteDirectory(EnsureTempPath(), true);
        }

        #endregion

        #region HasIllegalCharacters

        /// <summary>
        /// 确认指定的文件名中是否包含任何非法的文件名字符
        /// </summary>
        public static bool HasIllegalCharacters(string name) {
            // Checks only IllegalFileCharacters, not Path.GetInvalidFileNameChars, so a name
            // containing a control character passes here even though StripIllegalChars would
            // remove that character.
            return name.IndexOfAny(IllegalFileCharacters) != -1;
        }

        #endregion

        #region GetLastExistingParentDirectory

        /// <summary>
        /// 获取一个路径最后一个存在的父路径。
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo GetLastExistingParentDirectory(string path) {
            // Starts from the immediate parent even when the path itself exists and walks upward
            // until Exists holds; with only "C:\a" present, "C:\a\b\c.txt" yields C:\a.
            DirectoryInfo parent = Directory.GetParent(path);
            while (!parent.Exists) {
                parent = parent.Parent;
            }
            return parent;
        }

        #endregion

        #region CreateFileHash

        /// <summary>
        /// 生成校验和使用HashType.MD5
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static string CreateFileHash(string filepath) {
            // MD5 is the default algorithm.
            return CreateFileHash(filepath, HashAlgorithmEngine.HashType.MD5);
        }

        public static string CreateFileHash(string filepath, HashAlgorithmEngine.HashType hashType) {
            // The file is opened read-only and disposed after hashing, even when hashing throws.
            using (Stream file = File.OpenRead(filepath)) {
                return CreateHash(file, hashType);
            }
        }

        public static string CreateHash(Stream stream, HashAlgorithmEngine.HashType hashType) {
            HashAlgorithmEngine hash = new HashAlgorithmEngine(hashType);
            // Any '-' characters in the engine's string are removed and letters are lowercased, so
            // "AB-CD" becomes "abcd" and hash comparisons see one canonical form.
            return hash.Calculate(stream).Replace("-", string.Empty).ToLower();
        }

        #endregion

        #region EnsureDirectoryExists

        public static string EnsureDirectoryExists(string directory) {
            // CreateDirectory also creates missing parent folders; the input is returned unchanged
            // for chaining.
            if (!Directory.Exists(directory)) {
                Directory.CreateDirectory(directory);
            }
            return directory;
        }

        #endregion

        #region EqualPath

        public static bool EqualPath(string path1, string path2, PathType type = PathType.Drive) {
            // Fast path for strings that are identical ignoring case, including two nulls, so
            // normalization is skipped.
            if (String.Equals(path1, path2, StringComparison.InvariantCultureIgnoreCase)) {
                return true;
            }
            // Normalization trims the paths, unifies separators and adds a trailing separator, so
            // "C:/Data" and "c:\data\" compare equal in Drive mode where the platform separator is
            // '\'.
            return NormalizeFolderPath(path1, type).Equals(NormalizeFolderPath(path2, type), StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion

        #region StartWithPath

        public static bool StartWithPath(string path1, string path2, PathType type = PathType.Drive) {
            // Both paths are normalized as folders with a trailing separator, so matching happens
            // on whole segments: "C:\Data2" becomes "C:\Data2\", which does not start with
            // "C:\Data\". A path equal to path2 also matches.
            return NormalizeFolderPath(path1, type).StartsWith(NormalizeFolderPath(path2, type), StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion

        #region NormalizePathSeparator

        public static string NormalizePathSeparator(string path, PathType type) {
            bool isDrive = type == PathType.Drive;
            // Drive mode keeps the platform separator and rewrites '/'; Web mode keeps '/' and
            // rewrites the platform separator. Where the platform separator is itself '/', the
            // replacement changes nothing.
            char separator = isDrive ? Path.DirectorySeparatorChar : WebDirectorySeparatorChar;
            char nonseparator = isDrive ? WebDirectorySeparatorChar : Path.DirectorySeparatorChar;
            return path.Replace(nonseparator, separator);
        }

        #endregion

        #region NormalizePath

        public static string NormalizeFolderPath(string path) {
            // Takes the type from the path's own separators. One-argument calls bind to this
            // overload rather than the one with a default parameter, because C# prefers the
            // candidate that needs no default values.
            return NormalizeFolderPath(path, AnalyzePathType(path));
        }

        public static string NormalizeFolderPath(string path, PathType type = PathType.Drive) {
            // Folder form: a trailing separator is ensured.
            return NormalizePath(path, type, false);
        }

        public static string NormalizeFilePath(string path) {
            return NormalizeFilePath(path, AnalyzePathType(path));
        }

        // 临时目录(~.*)前面的文件或系统文件
        public static bool IsSystemOrTemporaryFile(string path) {
            AttributeManager attr = new AttributeManager(path);
            string filename = Path.GetFileName(path).ToLower();
            string extension = Path.GetExtension(path).ToLower();
            // True when AttributeManager reports a system attribute, or when the lowercased name
            // looks like an editor or backup leftover: "~$plan.docx" (leading '~'), "notes.txt~"
            // (trailing '~'), "data.TMP" and "old.bak2" (extension starting with ".tmp" or
            // ".bak").
            return attr.HasAnySystem() || filename.StartsWith("~") || filename.EndsWith("~") || filename.StartsWith("$~") || extension.StartsWith("~") || extension.EndsWith("~") || extension.StartsWith(".tmp") || extension.StartsWith(".bak");
        }

        public static string NormalizeFilePath(string path, PathType type) {
            // File form: no trailing separator is added.
            return NormalizePath(path, type, true);
        }

        public static string NormalizePath(string path, PathType type, bool isFilePath) {
            // Null or empty input is returned unchanged, which also keeps the last-character index
            // below in range.
            if (String.IsNullOrEmpty(path)) {
                return path;
            }
            // Trimming first keeps trailing whitespace from being taken as the last character.
            path = path.Trim();
            path = NormalizePathSeparator(path, type);
            char separator = type == PathType.Drive ? Path.DirectorySeparatorChar : WebDirectorySeparatorChar;
            // A separator is appended only to a folder path that lacks one, so "C:\Temp" and
            // "C:\Temp\" normalize to the same string and an existing separator is not doubled.
            if (!isFilePath && path[path.Length - 1] != separator) {
                path += separator;
            }
            return path;
        }

        #endregion

        #region StripIllegalChars

        /// <summary>
        /// 剔除文件/路径中的非法字符
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string StripIllegalChars(string value) {
            // Defaults to file-name mode, in which separators are removed too.
            return StripIllegalChars(value, false);
        }

        public static string StripIllegalChars(string value, bool ignorePathChars) {
            if (String.IsNullOrEmpty(value)) {
                return value;
            }

            // With ignorePathChars true, '\' and '/' are kept so a full path can be cleaned; false
            // uses the stricter list that also removes separators.
            char[] chars = ignorePathChars ? IllegalPathCharacters : IllegalFileCharacters;
            value = TextHelper.RemoveCharacters(value, chars);

            // A second pass with the platform's invalid-character list catches characters missing
            // from the custom lists, such as control characters; the final Trim drops spaces left
            // at either end.
            chars = ignorePathChars ? Path.GetInvalidPathChars() : Path.GetInvalidFileNameChars();
            return TextHelper.RemoveCharacters(value, chars).Trim();
        }

        #endregion

        #region StripUnwantedDirectoryChars

        /// <summary>
        /// 剔除文件夹名，例如"."
        /// </summary>
        public static string StripUnwantedDirectoryChars(string value) {
            if (String.IsNullOrEmpty(value)) {
                return value;
            }
            // Whitespace is trimmed first, then dots at both ends, e.g. " .cache. " becomes
            // "cache"; inner dots stay, so "a.b" is unchanged.
            return value.Trim().Trim(UnwantedDirectoryCharacters);
        }

        #endregion

        #region UNC

        /// <summary>
        /// 是否是网络路径
        /// </summary>
        public static bool IsUncPath(string path) {
            // Relative or unparsable strings fail TryCreate and count as non-UNC; "\\server\share"
            // parses as an absolute file URI whose IsUnc is true.
            if (!Uri.TryCreate(path, UriKind.Absolute, out Uri uri)) {
                return false;
            }
            return uri.IsUnc;
        }

        public static string GetUncServer(string path) {
            if (IsUncPath(path)) {
                // The search starts at index 2, past the leading "\\", so "\\srv\share\f" finds
                // '\' at 5 and returns "srv"; with no backslash after the server name, as in
                // "\\srv", the result is null.
                int findBackwardSlash = path.IndexOf('\\', 2);
                if (findBackwardSlash > 0) {
                    return path.Substring(2, findBackwardSlash - 2);
                }
            }
            return null;
        }

        #endregion

        #region IsValidUri

        public static bool IsValidUri(string uri) {
            return Uri.TryCreate(uri, UriKind.Absolute, out Uri _);
        }

        #endregion

        #region AnalyzePathType

        public static PathType AnalyzePathType(string path) {
            int driveLetterCount = StringHelper.CountSequence(path, Path.DirectorySeparatorChar);
            // Compares the counts that StringHelper.CountSequence gives for the platform separator
            // and '/'; Web wins only when '/' is strictly more frequent, so ties give Drive. Where
            // the platform separator is '/', the two calls are identical and the result is Drive.
            return StringHelper.CountSequence(path, WebDirectorySeparatorChar) > driveLetterCount ? PathType.Web : PathType.Drive;
        }

        #endregion

        #region InsertFilenameChunk

        /// <summary>
        /// 在指定的文件名后面插入字符串
        /// </summary>
        /// <param name="filepath">可能包含扩展名</param>
        /// <param name="chunk"></param>
        /// <returns></returns>
        public static string InsertFilenameChunk(string filepath, string chunk) {
            // An empty path or chunk returns filepath unchanged.
            if (String.IsNullOrEmpty(filepath) || String.IsNullOrEmpty(chunk)) {
                return filepath;
            }
            string directory = Path.GetDirectoryName(filepath);
            string filename = Path.GetFileNameWithoutExtension(filepath);
            string extension = Path.GetExtension(filepath);
            // "C:\a\report.txt" with "_v2" gives "C:\a\report_v2.txt"; a bare "report" has
            // directory "" and gives "report_v2".
            return Path.Combine(directory, filename + chunk + extension);
        }

        #endregion

        #region PathCombine

        public static string PathCombine(params string[] pathes) {
            // The type is guessed from all the parts concatenated, so a URL part whose '/'
            // characters outnumber the platform separators makes the whole combine Web.
            return PathCombine(AnalyzePathType(String.Concat(pathes)), pathes);
        }

        public static string PathCombine(IOManager.PathType type, params string[] pathes) {
            // Null is returned only for a null or empty array; if every part is skipped the result
            // is "".
            if (pathes == null || pathes.Length == 0) {
                return null;
            }

            string combinePath = String.Empty;
            for (int i = 0; i < pathes.Length; ++i) {
                string path = pathes[i];
                // Null, empty and lone-separator parts are skipped so they add no doubled or stray
                // separators.
                if (path == null) {
                    continue;
                }
                if (path.Length == 0) {
                    continue;
                }
                if (path.Length == 1) {
                    if (path[0] == WebDirectorySeparatorChar || path[0] == Path.DirectorySeparatorChar) {
                        continue;
                    }
                }
                if (type == IOManager.PathType.Web) {
                    if (combinePath.Length > 0 && combinePath[combinePath.Length - 1] != WebDirectorySeparatorChar) {
                        combinePath += WebDirectorySeparatorChar;
                    }
                    combinePath += path.TrimStart(WebDirectorySeparatorChar);
                }
                else {
                    string trimPath = path;
                    // Leading '\' is removed from non-UNC parts so Path.Combine does not treat
                    // them as rooted and drop what came before: ("C:\data", "\logs") gives
                    // "C:\data\logs". UNC parts keep their "\\" prefix.
                    if (!IsUncPath(trimPath)) {
                        trimPath = trimPath.TrimStart('\\');
                    }
                    combinePath = Path.Combine(combinePath, trimPath);
                }
            }
            return combinePath;
        }

        #endregion

        #region Split

        public static List<string> Split(string value, string separator) {
            // Defaults to an invariant ignore-case match and keeps empty entries.
            return Split(value, separator, StringComparison.InvariantCultureIgnoreCase, false);
        }

        public static List<string> Split(string value, string separator, StringComparison comparison) {
            return Split(value, separator, comparison, false);
        }

        public static List<string> Split(string value, string separator, bool removeEmpty) {
            return Split(value, separator, StringComparison.InvariantCultureIgnoreCase, removeEmpty);
        }

        /// <summary>
        /// 分解制定路径
        /// </summary>
        public static List<string> Split(string value, string separator, StringComparison comparison, bool removeEmpty) {
            List<string> retVal = new List<string>();
            int pos = 0;
            // Unlike String.Split, the separator is a string matched with the chosen comparison,
            // e.g. "aXbxc" split on "x" while ignoring case gives ["a","b","c"].
            int find = value.IndexOf(separator, pos, comparison);
            while (find != -1) {
                String subValue = value.Substring(pos, find - pos);
                if (!removeEmpty || (removeEmpty && subValue != String.Empty)) {
                    retVal.Add(subValue);
                }
                pos = find + separator.Length;
                // For "a,,b," split on ",", the loop yields "a", "" and "b", then pos equals the
                // length; the empty tail is still added below, giving ["a","","b",""], or
                // ["a","b"] with removeEmpty.
                if (pos == value.Length) { // separator is last character
                    break;
                }
                find = value.IndexOf(separator, pos, comparison);
            }

            // The text after the last separator, or the whole value when no separator was found.
            String lastValue = value.Substring(pos);
            if (!removeEmpty || (removeEmpty && lastValue != String.Empty)) {
                retVal.Add(lastValue);
            }
            return retVal;
        }

        #endregion

        #region CopyDirectory

        public static void CopyDirectory(string source, string target) {
            CopyDirectory(source, target, null, null);
        }

        /// <summary>
        /// Copies the content of a folder to another one.
        /// </summary>
        /// <param name="source">The directory to copy from</param>
        /// <param name="target">The directory to copy to</param>
        /// <param name="includedExtensions">The file extensions that will be 
        /// copied, for example "dll", "exe". If null, all files will be copied</param>
        public static void CopyDirectory(string source, string target, string[] includedExtensions, string[] excludedExtensions) {
            // A folder that equals the target after normalization is not copied onto itself.
            if (EqualPath(source, target)) {
                return;
            }
            if (!Directory.Exists(target)) {
                Directory.CreateDirectory(target);
                // A newly created target folder takes the source folder's attributes; an existing
                // target keeps its own.
                File.SetAttributes(target, File.GetAttributes(source));
            }

            foreach (String file in Directory.GetFiles(source)) {
                // Extensions are compared without the dot and lowercased on both sides, so "DLL"
                // in a list matches "lib.Dll"; a file without an extension compares as "".
                String sourceExtension = Path.GetExtension(file).TrimStart('.').ToLower();
                // The include filter runs first, then the exclude filter, so a file listed in both
                // is skipped.
                if (includedExtensions == null || Array.Exists(includedExtensions, entry => entry.ToLower() == sourceExtension)) {
                    if (excludedExtensions == null || !Array.Exists(excludedExtensions, entry => entry.ToLower() == sourceExtension)) {
                        string fileTarget = Path.Combine(target, Path.GetFileName(file));
                        if (File.Exists(fileTarget)) {
                            AttributeManager attr = new AttributeManager(fileTarget);
                            // File.Copy with overwrite fails on a read-only destination, so that
                            // flag is cleared first.
                            if (attr.HasAny(FileAttributes.ReadOnly)) {
                                attr.Remove(FileAttributes.ReadOnly);
                            }
                        }
                        // Copy the file 
                        File.Copy(file, fileTarget, true);
                    }
                }
            }
            // For all files, call Copy Folder recursively 
            foreach (String folder in Directory.GetDirectories(source)) {
                // Each subfolder is copied recursively with the same filters into a same-named
                // subfolder; empty subfolders are still created, because the recursive call
                // creates its target.
                CopyDirectory(folder, Path.Combine(target, Path.GetFileName(folder)), includedExtensions, excludedExtensions);
            }
        }

        #endregion

        #region EqualRootPath

        public static bool EqualRootPath(string source, string target) {
            // Compares Path.GetPathRoot values, so "C:\a" and "c:\b" share the root "C:\";
            // relative paths have root "" and match each other.
            return EqualPath(Path.GetPathRoot(source), Path.GetPathRoot(target));
        }

        #endregion

        #region ForceMoveDirectory

        public static void ForceMoveDirectory(string source, string target) {
            if (EqualRootPath(source, target)) {
                // Directory.Move cannot cross volumes, so differing roots fall back to copying and
                // then deleting; the source is deleted only if the copy returns without throwing.
                Directory.Move(source, target);
            }
            else {
                CopyDirectory(source, target);
                ForceDeleteDirectory(source);
            }
        }

        #endregion

        #region ForceDelete

        /// <summary>
        /// 尝试清除文件/文件夹
        /// </summary>
        public static bool ForceDelete(string path, bool suppressIoExceptions = false) {
            // An existing directory goes to ForceDeleteDirectory; anything else, including a
            // missing path, goes to ForceDeleteFile, which returns true when nothing exists.
            if (Directory.Exists(path)) {
                return ForceDeleteDirectory(path, suppressIoExceptions);
            }
            else {
                return ForceDeleteFile(path, suppressIoExceptions);
            }
        }

        public static bool ForceDeleteFile(string filepath, bool suppressIoExceptions = false, int tryCount = 1) {
            // A null or empty path, or a missing file, counts as success.
            bool ret = true;
            if (!String.IsNullOrEmpty(filepath) && File.Exists(filepath)) {
                // The delegate runs through Tryer, built with 100 and IOException, with a label
                // and tryCount; Tryer's bool result becomes the return value. The read-only flag
                // is cleared inside the delegate, before each File.Delete.
                ret = new Tryer(100, typeof(IOException)) {
                    SuppressFinalThrow = suppressIoExceptions
                }.Try(String.Format("ForceDeleteFile {0}", filepath), () => {
                    new AttributeManager(filepath).Remove(FileAttributes.ReadOnly);
                    File.Delete(filepath);
                }, tryCount);
            }
            return ret;
        }

        public static bool ForceDeleteDirectory(string path, bool suppressIoExceptions = false) {
            bool ret = true;
            if (!String.IsNullOrEmpty(path) && Directory.Exists(path)) {
                // Subfolders and files are deleted one by one so each loses its read-only flag
                // before Directory.Delete(path, true) removes the rest. The nested calls' results
                // are not checked; only this Tryer outcome, with a try count of 1, is returned.
                ret = new Tryer(typeof(IOException)) {
                    SuppressFinalThrow = suppressIoExceptions
                }.Try(String.Format("ForceDeleteDirectory {0}", path), () => {
                    new AttributeManager(path).Remove(FileAttributes.ReadOnly);
                    foreach (string dir in Directory.GetDirectories(path)) {
                        ForceDeleteDirectory(dir, suppressIoExceptions);
                    }
                    foreach (string file in Directory.GetFiles(path)) {
                        ForceDeleteFile(file, suppressIoExceptions);
                    }
                    Directory.Delete(path, true);
                }, 1);
            }
            return ret;
        }

        #endregion

        #region BlockedByProcess

        public static bool BlockedByProcess(string file) {
            try {
                // A missing file is reported as not blocked.
                if (!File.Exists(file)) {
                    return false;
                }
                // 若以独占方式打开一个文件，则表明它未被其它进程锁定
                using (FileStream file_stream = TryOpenFileExlusive(file, FileAccess.Read)) {
                    // Null means the exclusive open failed for any reason, which counts as
                    // blocked; using with a null resource is allowed. Disposing at once releases
                    // the file after the check.
                    return file_stream == null;
                }
            }
            catch (IOException) {
                //the file is unavailable because it is: 
                //still being written to 
                //or being processed by another thread 
                //or does not exist (has already been processed) 
                return true;
            }
        }

        public static void WaitBlockedFile(string file, Func<bool> continueFunc) {
            while (true) {
                // Polls once per second until the file is free; continueFunc returning false stops
                // early, and a null continueFunc waits indefinitely. The caller is not told which
                // condition ended the wait.
                if (!BlockedByProcess(file)) {
                    break;
                }
                if (continueFunc != null && !continueFunc()) {
                    break;
                }
                TraceLog.Verbose("Waiting for file '{0}'", file);
                Thread.Sleep(1000);
            }
        }

        #endregion

        #region TryOpenFileExlusive

        public static FileStream TryOpenFileExlusive(string file, FileAccess access) {
            FileStream fs = null;
            try {
                // A read-only file cannot be opened for writing, so the flag is cleared first when
                // write access is requested.
                if ((access & FileAccess.Write) == FileAccess.Write) {
                    new AttributeManager(file).Remove(FileAttributes.ReadOnly);
                }
                // With FileShare.None the open fails while any other handle is open, and other
                // opens fail while this stream lives; the caller owns the returned stream and must
                // dispose it.
                fs = File.Open(file, FileMode.Open, access, FileShare.None);
                return fs;
            }
            catch (Exception ex) {
                // Every exception is logged through TraceLog.IgnoreException and turned into a
                // null result.
                TraceLog.IgnoreException("TryOpenFileExlusive could not open file " + file, ex);
                if (fs != null) {
                    fs.Dispose();
                }
                return null;
            }
        }

        #endregion

        #region PathType

        /// <summary>
        /// Drive paths use the platform separator; Web paths use '/'.
        /// </summary>
        public enum PathType {
            Drive,
            Web,
        }

        #endregion

    }

}
