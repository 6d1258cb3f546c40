using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Alrivel.Menhir.Security;
using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.IO
{
  /// <summary>
  /// Contains a set of I/O operations.
  /// </summary>
  public static class IOHelper
  {
    /// <summary>
    /// Defines the path name type.
    /// </summary>
    public enum PathType
    {
      /// <summary>
      /// Defines the path name stytle of Windows (or Drive).
      /// </summary>
      Drive,
      /// <summary>
      /// Defines the path name stytle of Web (or Server).
      /// </summary>
      Web
    }

    /// <summary>
    /// Gets or sets the seperator char of Web.
    /// </summary>
    public static char WebDirectorySeparatorChar = '/';
    /// <summary>
    /// Gets illegal characters.
    /// </summary>
    public static char[] IllegalCharacters = new char[] { '/', '\\', ':', '?', '*', '"', '<', '>', '|' };

    /// <summary>
    /// Gets illegal path characters.
    /// </summary>
    public static char[] IllegalPathCharacters = new char[] { ':', '?', '*', '"', '<', '>', '|' };
    
    /// <summary>
    /// Determines whether the given path refers to an existing directory or file on disk.
    /// </summary>
    /// <param name="path">The path to test.</param>
    /// <returns>true if path refers to an existing directory or file; otherwise, false.</returns>
    public static bool PathExists(string path)
    {
      if (Directory.Exists(path))
        return true;
      else
        return File.Exists(path);
    }

    /// <summary>
    /// Determines whether the given name contains illegal characters. The IllegalCharacters contains "/\\:?*\"<>|".
    /// </summary>
    /// <param name="name">The name which need be tested.</param>
    /// <returns>true if the name refers to contains illegal characters; otherwise, false.</returns>
    public static bool HasIllegalCharacters(string name)
    {
      return name.IndexOfAny(IllegalCharacters) != -1;
    }

    /// <summary>
    /// Determines whether the specified file has all given attributes.
    /// </summary>
    /// <param name="path">The path to the file.</param>
    /// <param name="attributes">The attributes of the file on the path.</param>
    /// <returns>true if the specified file has all given attributes; otherwise, false.</returns>
    public static bool HasAllAttributes(string path, params FileAttributes[] attributes)
    {
      // An empty or null list counts as false, not as vacuously true.
      if (attributes == null || attributes.Length == 0)
        return false;
      FileAttributes targetAttributes = (FileAttributes)0;
      foreach (FileAttributes attribute in attributes)
        targetAttributes |= attribute;
      // Every requested bit must be set, e.g. ReadOnly|Hidden needs both; HasAnyAttributes needs
      // only one.
      return (File.GetAttributes(path) & targetAttributes) == targetAttributes;
    }

    /// <summary>
    /// Determines whether the specified file has any given attribute.
    /// </summary>
    /// <param name="path">The path to the file.</param>
    /// <param name="attributes">The attributes of the file on the path.</param>
    /// <returns>true if the specified file has any given attribute; otherwise, false.</returns>
    public static bool HasAnyAttributes(string path, params FileAttributes[] attributes)
    {
      if (attributes == null || attributes.Length == 0)
        return false;
      FileAttributes targetAttributes = (FileAttributes)0;
      foreach (FileAttributes attribute in attributes)
        targetAttributes |= attribute;
      return (File.GetAttributes(path) & targetAttributes) != 0;
    }

    /// <summary>
    /// Add file attributes.
    /// </summary>
    /// <param name="path">The path to the file.</param>
    /// <param name="attributes">The attributes of the file on the path.</param>
    public static void AddAttributes(string path, params FileAttributes[] attributes)
    {
      FileAttributes target = (FileAttributes)0;
      foreach (FileAttributes attribute in attributes)
        target |= attribute;

      FileAttributes source = File.GetAttributes(path);
      File.SetAttributes(path, source | target);
    }
    /// <summary>
    /// Remove file attributes.
    /// </summary>
    /// <param name="path">The path to the file.</param>
    /// <param name="attributes">The attributes of the file on the path.</param>
    public static void RemoveAttributes(string path, params FileAttributes[] attributes)
    {
      FileAttributes source = File.GetAttributes(path);
      foreach (FileAttributes attribute in attributes)
      {
        // Only clears a flag that is fully set, because XOR on an unset flag would set it instead.
        if ((source & attribute) == attribute)
          source ^= attribute;
      }
      File.SetAttributes(path, source);
    }

    /// <summary>
    /// Get last existing parent directory.
    /// </summary>
    /// <param name="path">The path to the directory.</param>
    /// <returns>Return last existing parent directory.</returns>
    public static DirectoryInfo GetLastExistingParentDirectory(string path)
    {
      DirectoryInfo result = Directory.GetParent(path);
      while (!result.Exists)
        result = result.Parent;

      return result;
    }

    /// <summary>
    /// Create hash with MD5.
    /// </summary>
    /// <param name="filepath">A path to a file.</param>
    /// <returns>The hash value of specified file.</returns>
    public static string CreateFileHash(string filepath)
    {
      // The hash is read from the whole stream; dashes are stripped and letters lowered so results
      // compare as plain strings.
      using (Stream fs = File.OpenRead(filepath))
      {
        HashAlgorithmEngine hasher = new HashAlgorithmEngine(HashAlgorithmEngine.HashType.MD5);
        string hashcoding = hasher.Calculate(fs);
        return hashcoding.Replace("-", string.Empty).ToLower();
      }
    }

    /// <summary>
    /// Ensure the specific directory is exist.
    /// </summary>
    /// <param name="directory">The full path of the directory.</param>
    public static void EnsureDirectoryExists(string directory)
    {
      if (!Directory.Exists(directory))
        Directory.CreateDirectory(directory);
    }

    /// <summary>
    /// Delete a file or directory forcely.
    /// Remove its readonly attribute if it is existing.
    /// </summary>
    /// <param name="path">Filepath or directory path of the file or directory.</param>
    public static void ForceDelete(string path)
    {
      // Any path that is not an existing directory goes to ForceDeleteFile, which does nothing
      // when no file exists.
      if (Directory.Exists(path))
        ForceDeleteDirectory(path);
      else
        ForceDeleteFile(path);
    }

    /// <summary>
    /// Delete a file forcely.
    /// Remove its readonly attribute if it is existing.
    /// </summary>
    /// <param name="filepath">Filepath of the file.</param>
    public static void ForceDeleteFile(string filepath)
    {
      if (File.Exists(filepath))
      {
        RemoveAttributes(filepath, FileAttributes.ReadOnly);
        File.Delete(filepath);
      }
    }

    /// <summary>
    /// Delete a directory forcely.
    /// Remove its readonly attribute if it is existing.
    /// </summary>
    /// <param name="path">Directory path of the directory.</param>
    public static void ForceDeleteDirectory(string path)
    {
      if (Directory.Exists(path))
      {
        // Read-only flags are cleared on every subdirectory and file before the recursive delete
        // so none of them blocks it.
        RemoveAttributes(path, FileAttributes.ReadOnly);
        string[] subdirpathes = Directory.GetDirectories(path);
        foreach (string subdirpath in subdirpathes)
        {
          ForceDeleteDirectory(subdirpath);
        }
        string[] filepathes = Directory.GetFiles(path);
        foreach (string filepath in filepathes)
        {
          ForceDeleteFile(filepath);
        }
        Directory.Delete(path, true);
      }
    }

    /// <summary>
    /// Indicates that the specified path refer to the path on the same path type.
    /// </summary>
    /// <param name="path1">First path name to compare. It can end or not end in a directory separator character.</param>
    /// <param name="path2">Second path name to compare. It can end or not end in a directory separator character.</param>
    /// <param name="type">The type of path names to compare.</param>
    /// <returns><c>true</c> if the <c>path1</c> and <c>path2</c> are equal; otherwise, <c>false</c>.</returns>
    public static bool EqualPath(string path1, string path2, PathType type)
    {
      // Both sides are normalized as folders, so "C:\a" and "C:\a\" compare equal, and case is
      // ignored.
      return NormalizeFolderPath(path1, type).Equals(NormalizeFolderPath(path2, type), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Normalizes a folder path.
    /// </summary>
    /// <param name="path">The path to normalize.</param>
    /// <param name="type">The type of path names.</param>
    /// <returns>The result of normalized path, or null.</returns>
    public static string NormalizeFolderPath(string path, PathType type)
    {
      return NormalizePath(path, type, false);
    }

    /// <summary>
    /// Normalizes a file path.
    /// </summary>
    /// <param name="path">The path to normalize.</param>
    /// <param name="type">The type of path names.</param>
    /// <returns>The result of normalized path, or null.</returns>
    public static string NormalizeFilePath(string path, PathType type)
    {
      return NormalizePath(path, type, true);
    }

    /// <summary>
    /// Normalize a path.
    /// </summary>
    /// <param name="path">The path to normalize.</param>
    /// <param name="type">The type of path names.</param>
    /// <param name="isFilePath">True if the normalized path is a file otherwise is a folder.</param>
    /// <returns>Return the normalized result of the specified path.</returns>
    public static string NormalizePath(string path, PathType type, bool isFilePath)
    {
      // Null and empty paths come back unchanged, without a trailing separator.
      if (string.IsNullOrEmpty(path))
      {
        return path;
      }

      // Drive paths turn '/' into the platform separator, Web paths do the reverse; e.g. Drive
      // folder "a/b" becomes "a\b\" on Windows.
      char dest = Path.DirectorySeparatorChar;
      char src = WebDirectorySeparatorChar;
      if (type == PathType.Web)
      {
        dest = WebDirectorySeparatorChar;
        src = Path.DirectorySeparatorChar;
      }
      path = path.Replace(src, dest);

      // Folders always end in the target separator so that equal folders compare equal as strings.
      if (!isFilePath && path[path.Length - 1] != dest)
        path += dest;

      return path;
    }

    /// <summary>
    /// Determines whether the current user has the given access rights to specified file.
    /// </summary>
    /// <param name="path">The path to the file.</param>
    /// <param name="rights">FileSystemRights.</param>
    /// <returns>true if the current user has the given access rights to specified file; otherwise, false.</returns>
    public static bool HasPermission(string path, FileSystemRights rights)
    {
      return HasPermission(WindowsIdentity.GetCurrent(), path, rights);
    }

    /// <summary>
    /// Determines whether the given user has the given access rights to specified file.
    /// </summary>
    /// <param name="identity">User's identity.</param>
    /// <param name="path">The path to the file.</param>
    /// <param name="rights">FileSystemRights.</param>
    /// <returns>true if the given user has the given access rights to specified file; otherwise, false.</returns>
    public static bool HasPermission(WindowsIdentity identity, string path, FileSystemRights rights)
    {
      // Every rule for the user or one of their groups is checked. Any applicable deny ends with
      // false; otherwise true needs at least one allow rule that covers all requested rights.
      try
      {
        bool hasPermission = false;
        FileSystemSecurity fileSecurity = null;
        if (Directory.Exists(path))
          fileSecurity = Directory.GetAccessControl(path);
        else if (File.Exists(path))
          fileSecurity = File.GetAccessControl(path);

        // A path that exists neither as a directory nor as a file has no permissions.
        if (fileSecurity == null)
          return false;

        // Both explicit and inherited rules are read, and their identities are given as SIDs so
        // they compare with the identity's SID strings.
        AuthorizationRuleCollection accessRules = fileSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));
        foreach (AuthorizationRule rule in accessRules)
        {
          if (rule is FileSystemAccessRule)
          {
            bool? result = RequestPermission(identity, rights, (FileSystemAccessRule)rule);
            if (result.HasValue)
            {
              if (!result.Value) return false;
              else
                hasPermission = true;
            }
          }
        }

        return hasPermission;
      }
      catch (UnauthorizedAccessException)
      {
        return false;
      }
    }

    /// <summary>
    /// Returns false for a deny that touches any requested right, true for an allow that covers all
    /// of them, and null when the rule does not apply.
    /// </summary>
    private static bool? RequestPermission(WindowsIdentity identity, FileSystemRights rights, FileSystemAccessRule fileRule)
    {
      bool isAccess = identity.User.Value.Equals(fileRule.IdentityReference.Value);
      if (!isAccess)
      {
        foreach (IdentityReference subGroup in identity.Groups)
        {
          isAccess = subGroup.Value.Equals(fileRule.IdentityReference.Value);
          if (isAccess)
          {
            break;
          }
        }
      }

      if (isAccess)
      {
        // A deny rule blocks even when it overlaps the requested rights only in part.
        if (fileRule.AccessControlType == AccessControlType.Deny && (fileRule.FileSystemRights & rights) != 0) return false;
        bool isMatchRights = (fileRule.FileSystemRights & rights) == rights;
        if (isMatchRights)
        {
          if (fileRule.AccessControlType == AccessControlType.Allow) return true;
          else if (fileRule.AccessControlType == AccessControlType.Deny) return false;
        }
      }

      return null;
    }

    /// <summary>
    /// Removes ilegal characters in the specified string including:
    /// '/', '\\', ':', '?', '*', '"', '&lt;', '&gt;', '|'
    /// </summary>
    /// <param name="value">The string to remove.</param>
    /// <returns>The string after removed.</returns>
    public static string StripIllegalChars(string value)
    {
      return StripIllegalChars(value, false);
    }

    /// <summary>
    /// Removes ilegal characters in the specified string for path generation,
    /// the path can contains '/', '\\', ':', but ':' is only for absolute path.
    /// </summary>
    /// <param name="value">The string to remove.</param>
    /// <param name="ignorePath">Specified if the pathes should be ignored on removing.</param>
    /// <returns>The string after removed.</returns>
    public static string StripIllegalChars(string value, bool ignorePath)
    {
      // The fixed list runs first, then the platform's invalid characters. With ignorePath, '/'
      // and '\' survive but ':' is removed.
      char[] chars = ignorePath ? IllegalPathCharacters : IllegalCharacters;
      string result = TextHelper.RemoveCharacters(value, chars);

      chars = ignorePath ? Path.GetInvalidPathChars() : Path.GetInvalidFileNameChars();
      result = TextHelper.RemoveCharacters(result, chars);

      return result;
    }

    /// <summary>
    /// Gets a value indicating whether the given path is UNC path.
    /// </summary>
    /// <param name="path">A string containg path.</param>
    /// <returns>True if the given path is UNC otherwise false.</returns>
    public static bool IsUncPath(string path)
    {
      Uri result = null;
      if (!Uri.TryCreate(path, UriKind.Absolute, out result))
        return false;

      return result.IsUnc;
    }

    /// <summary>
    /// Concatenates a sequence of strings that represent the Drive Name into a path. 
    /// Parameters specify the strings to concatenate.
    /// </summary>
    /// <param name="pathes">The strings to concatenate. This list must not be null.</param>
    /// <returns>The concatenated pathes.</returns>
    public static string MultiPathCombine(params string[] pathes)
    {
      return MultiPathCombine(PathType.Drive, pathes);
    }

    /// <summary>
    /// Concatenates a sequence of strings that represent the Drive Name or Web Uri into a path. 
    /// Parameters specify the strings to concatenate.
    /// </summary>
    /// <param name="type">Indicates the specified path name should use which name rule to concatenate.</param>
    /// <param name="pathes">The strings to concatenate. This list must not be null.</param>
    /// <returns>The concatenated pathes.</returns>
    public static string MultiPathCombine(PathType type, params string[] pathes)
    {
      // A null or empty array gives null; an array of only empty or lone-separator items gives an
      // empty string.
      if (pathes == null || pathes.Length == 0)
        return null;

      string result = string.Empty;
      foreach (string path in pathes)
      {
        if (path == null || path.Length == 0)
          continue;

        if(path.Length == 1 && (path[0] == WebDirectorySeparatorChar || path[0] == Path.DirectorySeparatorChar))
          continue;

        if (type == PathType.Web)
        {
          if (result.Length > 0 && result[result.Length - 1] != WebDirectorySeparatorChar)
            result += WebDirectorySeparatorChar;

          result += path.TrimStart(WebDirectorySeparatorChar);
        }
        else
        {
          string value = path;
          // Leading backslashes are trimmed because Path.Combine would let a rooted segment
          // replace everything before it; UNC paths keep theirs.
          if(!IsUncPath(value)) 
            value = value.TrimStart('\\');
          result = Path.Combine(result, value);
        }
      }

      return result;
    }

    /// <summary>
    /// Returns a System.String array that contains the file paths in this instance, separated by specified System.String.
    /// </summary>
    /// <param name="value">The path string to split.</param>
    /// <param name="separator">The string that delimits the path names in value.</param>
    /// <returns>An array that contains the file paths in value but excludes separator.</returns>
    public static List<string> Split(string value, string separator)
    {
      return Split(value, separator, StringComparison.Ordinal, false);
    }

    /// <summary>
    /// Returns a System.String array that contains the file paths in this instance, separated by specified System.String.
    /// </summary>
    /// <param name="value">The path string to split.</param>
    /// <param name="separator">The string that delimits the path names in value.</param>
    /// <param name="comparison">The string comparison of separator.</param>
    /// <returns>An array that contains the file paths in value but excludes separator.</returns>
    public static List<string> Split(string value, string separator, StringComparison comparison)
    {
      return Split(value, separator, comparison, false);
    }

    /// <summary>
    /// Returns a System.String array that contains the file paths in this instance, separated by specified System.String.
    /// </summary>
    /// <param name="value">The path string to split.</param>
    /// <param name="separator">The string that delimits the path names in value.</param>
    /// <param name="removeEmpty">Indicates to remove empty item.</param>
    /// <returns>An array that contains the file paths in value. </returns>
    public static List<string> Split(string value, string separator, bool removeEmpty)
    {
      // This overload compares the separator ignoring case, while the ones without removeEmpty
      // compare ordinally.
      return Split(value, separator, StringComparison.OrdinalIgnoreCase, removeEmpty);
    }

    /// <summary>
    /// Returns a System.String array that contains the file paths in this instance, separated by specified System.String.
    /// </summary>
    /// <param name="value">The path string to split.</param>
    /// <param name="separator">The string that delimits the path names in value.</param>
    /// <param name="comparison">The string comparison of separator.</param>
    /// <param name="removeEmpty">Indicates to remove empty item.</param>
    /// <returns>An array that contains the file paths in value.</returns>
    public static List<string> Split(string value, string separator, StringComparison comparison, bool removeEmpty)
    {
      // Empty pieces are kept unless removeEmpty is set, e.g. Split("a;;b;", ";") gives "a", "",
      // "b", "" and with removeEmpty gives "a", "b".
      List<string> result = new List<string>();

      int offset = 0;
      int index = value.IndexOf(separator, offset, comparison);
      while (index != -1)
      {
        string substr = value.Substring(offset, index - offset);
        if (!removeEmpty || (removeEmpty && substr != string.Empty))
          result.Add(substr);

        offset = index + separator.Length;
        // A separator at the very end stops the scan; the empty tail is then handled like any
        // other last piece.
        if (offset == value.Length)
        {
          break;
        }
        index = value.IndexOf(separator, offset, comparison);
      }

      string last = value.Substring(offset);
      if (!removeEmpty || (removeEmpty && last != string.Empty))
        result.Add(last);

      return result;
    }

    /// <summary>
    /// Copy the given directory, sub-directories and files to target directory.
    /// </summary>
    /// <param name="source">The full path of the source directory.</param>
    /// <param name="target">The full path of the target directory.</param>
    public static void CopyDirectory(string source, string target)
    {
      CopyDirectory(source, target, null, null);
    }
    
    /// <summary>
    /// Copy the given directory, sub-directories and files to target directory.
    /// </summary>
    /// <param name="source">The full path of the source directory.</param>
    /// <param name="target">The full path of the target directory.</param>
    /// <param name="excludedExtensions">Extensions that do not copy when copy directory, count unlimited.</param>
    /// <param name="includedExtensions">Extensions that only copy when copy directory, count unlimited.</param>
    public static void CopyDirectory(string source, string target, string[] includedExtensions, string[] excludedExtensions)
    {
      // Copying a folder onto itself would overwrite each file with itself, so it is skipped.
      if (EqualPath(source, target, PathType.Drive))
        return;

      if (!Directory.Exists(target))
      {
        Directory.CreateDirectory(target);
        // Attributes are copied only when the target folder is newly created.
        File.SetAttributes(target, File.GetAttributes(source));
      }
      foreach (string srcPath in Directory.GetFiles(source))
      {
        // Extensions are compared in lower case and without the dot, so filter entries must be
        // written like "txt", not ".txt". A file without an extension compares as "".
        string sourceExtension = Path.GetExtension(srcPath).TrimStart('.').ToLower();
        // A file must pass the include list and then the exclude list; a null list means no
        // filter.
        if (includedExtensions != null && !Array.Exists(includedExtensions, entry => entry.ToLower() == sourceExtension))
          continue;
        if (excludedExtensions != null && Array.Exists(excludedExtensions, entry => entry.ToLower() == sourceExtension))
          continue;
        string dstPath = Path.Combine(target, Path.GetFileName(srcPath));
        File.Copy(srcPath, dstPath, true);
      }
      // Subfolders are always created, even when the filters leave them with no files.
      foreach (string subSrc in Directory.GetDirectories(source))
      {
        string subDst = Path.Combine(target, Path.GetFileName(subSrc));
        CopyDirectory(subSrc, subDst, includedExtensions, excludedExtensions);
      }     
    }

    /// <summary>
    /// Ensures the both path are in the same drive.
    /// </summary>
    /// <param name="source">The source path.</param>
    /// <param name="target">The target path.</param>
    /// <returns>A flag indicats both value in the same drive.</returns>
    public static bool EqualRootPath(string source, string target)
    {
      return EqualPath(Path.GetPathRoot(source), Path.GetPathRoot(target), PathType.Drive);
    }

    /// <summary>
    /// Move a directory to target directory.
    /// </summary>
    /// <param name="source">The full path of the source directory.</param>
    /// <param name="target">The full path of the target directory.</param>
    public static void ForceMoveDirectory(string source, string target)
    {
      // Directory.Move cannot cross volumes, so a move between different roots is done as a copy
      // followed by a delete.
      if (EqualRootPath(source, target))
      {
        Directory.Move(source, target);
      }
      else
      {
        CopyDirectory(source, target);
        ForceDeleteDirectory(source);
      }
    }
  }
}
