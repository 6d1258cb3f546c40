using System;
using System.IO;
using System.Security.AccessControl;

namespace Alrivel.Menhir.IO
{
    /// <summary>
    /// Tells whether the current user has rights on a file or folder: by its access rules, and
    /// where these cannot be read or granted nothing (e.g. off Windows), by trying to open it.
    /// </summary>
    public class PermissionManager
    {
        private readonly string _path;

        public PermissionManager(string path)
        {
            _path = path;
        }

        public bool HasRights(FileSystemRights rights)
        {
            return HasPermission(rights) || CanOpen(rights);
        }

        private bool HasPermission(FileSystemRights rights)
        {
            try
            {
                return IOHelper.HasPermission(_path, rights);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool CanOpen(FileSystemRights rights)
        {
            try
            {
                if (Directory.Exists(_path))
                {
                    Directory.GetFileSystemEntries(_path);
                    return true;
                }

                var access = (rights & (FileSystemRights.WriteData | FileSystemRights.AppendData)) != 0 ? FileAccess.ReadWrite : FileAccess.Read;
                using (File.Open(_path, FileMode.Open, access, FileShare.ReadWrite))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
