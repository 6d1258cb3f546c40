/*
 * Wraps a SharpZipLib ZipFile to list, test, extract, add and remove entries of one zip archive,
 * and offers static helpers that zip a folder or single file, or unzip a whole archive, through
 * FastZip. Every instance operation works on the ZipFile held in _sourceFile, which is opened from
 * an existing path or created new. Close and Dispose release it and set it to null. Additions and
 * removals run between BeginUpdate and CommitUpdate, so each call writes the archive once.
 * Extracting and adding files raise the Progress event per file through OnProgress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using System.Security;
using System.Security.AccessControl;
using System.Collections;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Alrivel.Menhir.IO
{
    public class SharpZipArchiveFile : IArchiveFile, IDisposable
    {
        /// <summary>
        /// Guards the dispose logic so it runs its work at most once, however often Dispose is
        /// called.
        /// </summary>
        private bool _disposed;
        private string _sourcePath;

        public const string DefaultExtension = ".zip";

        public event EventHandler<ArchiveProgressCancelEventArgs> Progress;


        /// <summary>
        /// The open archive that all instance members use; it is null once Close has run.
        /// </summary>
        private ZipFile _sourceFile;

        public SharpZipArchiveFile(string path) : this(path, null) { }

        public SharpZipArchiveFile(string path, string password)
        {
            _sourcePath = path;

            // An existing file is opened as it is; a missing path gets a new, empty archive at
            // that location.
            if (File.Exists(path))
            {
                _sourceFile = new ZipFile(path);
            }
            else
            {
                _sourceFile = ZipFile.Create(path);
            }

            if (password != null)
            {
                _sourceFile.Password = password;
            }

            throw new NotImplementedException("SharpZipLib-Bugs: Use ArchiveFile.Create() or ArchiveFile.ExtractAll()");
        }

        /// <summary>
        /// Passes false so the ZipFile, itself a managed object that may already be finalized, is
        /// not touched from the finalizer thread.
        /// </summary>
        ~SharpZipArchiveFile()
        {
            Dispose(false);
        }

        public long Count
        {
            get { return _sourceFile.Count; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true the archive is closed; the finalizer path only marks the object as
        /// disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    Close();
                }
                _disposed = true;
            }
        }

        public void Close()
        {
            if (_sourceFile != null)
            {
                _sourceFile.Close();
                _sourceFile = null;
            }
        }

        public bool Contains(string entryName)
        {
            // The second argument makes the lookup ignore case; FindEntry returns the entry index,
            // or -1 when no entry matches.
            return _sourceFile.FindEntry(entryName, true) >= 0;
        }

        public static void ExtractAll(string archivePath, string password, string fileFilter, string target)
        {
            FastZip fastZip = new FastZip();
            if (password != null)
            {
                fastZip.Password = password;
            }
            fastZip.ExtractZip(archivePath, target, fileFilter);
        }

        public static void Create(string directoryOrFile, string target)
        {
            string fileFilter = null;
            // A path that is not a directory is treated as one file: its folder is zipped with a
            // filter that matches only that file's full path. For example, "C:\data\log.txt" gives
            // folder "C:\data" and a filter for exactly "C:\data\log.txt".
            if (!Directory.Exists(directoryOrFile))
            {
                // Semicolons are escaped as well, because a FastZip filter string splits at
                // unescaped semicolons into several patterns.
                fileFilter = "^" + Regex.Escape(Path.GetFullPath(directoryOrFile)).Replace(";", "\\;") + "$";
                directoryOrFile = Path.GetDirectoryName(directoryOrFile);
            }
            Create(directoryOrFile, null, fileFilter, target);
        }

        public static void Create(string directoryPath, string password, string fileFilter, string target)
        {
            FastZip fastZip = new FastZip();
            if (password != null)
            {
                fastZip.Password = password;
            }
            fastZip.CreateZip(target, directoryPath, true, fileFilter);
        }

        public void Extract(string entryName, string target)
        {
            // Zip entry names use forward slashes, so a name like "dir\file.txt" is looked up as
            // "dir/file.txt".
            ZipEntry zipEntry = _sourceFile.GetEntry(entryName.Replace('\\', '/'));

            if (zipEntry == null)
            {
                throw new Exception(string.Format("Found no entry {0} in the archive.", entryName));
            }

            Extract(zipEntry, target);
        }

        private void Extract(ZipEntry entry, string target)
        {
            if (!entry.CanDecompress)
            {
                throw new Exception(string.Format("Entry {0} can't be decompressed.", entry.Name));
            }

            // Files and directories take different paths; an entry that is neither is rejected.
            if (entry.IsFile)
            {
                ExtractFile(entry, target);
            }
            else if (entry.IsDirectory)
            {
                ExtractDirectory(entry, target);
            }
            else
            {
                throw new Exception(string.Format("Entry {0} is not a file nor a directory.", entry.Name));
            }
        }

        protected void ExtractFile(ZipEntry entry, string target)
        {
            // The parent folder is created and any existing target is removed first, so
            // File.Create always starts a fresh file.
            IOManager.EnsureDirectoryExists(Path.GetDirectoryName(target));
            IOManager.ForceDelete(target, false);

            using (Stream sourceStream = _sourceFile.GetInputStream(entry))
            {
                OnProgress(new ArchiveProgressCancelEventArgs(target));

                using (FileStream destinationStream = File.Create(target))
                {
                    if (!sourceStream.CanRead || !destinationStream.CanWrite)
                    {
                        throw new Exception("Eighter archive stream could not be read or target stream could not be written.");
                    }

                    // Copies in 4096-byte blocks until Read returns 0, which marks the end of the
                    // entry data.
                    byte[] buffer = new byte[4096];
                    int count = 0;
                    do
                    {
                        count = sourceStream.Read(buffer, 0, buffer.Length);
                        if (count <= 0)
                            return;
                        destinationStream.Write(buffer, 0, count);
                    } while (count > 0);
                }
            }
        }

        protected void ExtractDirectory(ZipEntry entry, string target)
        {
            IEnumerator enumerator = _sourceFile.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ZipEntry e = (ZipEntry)enumerator.Current;

                // Matches every entry below the directory by name prefix. For example, directory
                // "docs/" matches "docs/a/b.txt", which becomes "a\b.txt" under the target.
                if (e.Name != entry.Name && e.Name.StartsWith(entry.Name))
                {
                    string t = Path.Combine(target, e.Name.Substring(entry.Name.Length).Replace('/', '\\'));
                    // A trailing separator is appended so a target of "C:\out" is not matched by a
                    // sibling such as "C:\out2". Entries whose resolved path lands outside the
                    // target, such as "docs/../../x", are skipped.
                    string fullTarget = Path.GetFullPath(target).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (!Path.GetFullPath(t).StartsWith(fullTarget, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    if (e.IsDirectory)
                    {
                        IOManager.EnsureDirectoryExists(t);
                    }
                    else if (e.IsFile)
                    {
                        IOManager.EnsureDirectoryExists(Path.GetDirectoryName(t));
                        ExtractFile(e, t);
                    }
                }
            }
        }

        public void Add(string path)
        {
            Add(path, null);
        }

        public void Add(string path, string entryName)
        {
            // Both branches stage their changes inside one update, and CommitUpdate then writes
            // them to the archive together.
            _sourceFile.BeginUpdate();

            if (Directory.Exists(path))
            {
                // With no entry name, a folder's contents go to the archive root and a file keeps
                // its own file name.
                AddDirectory(path, entryName ?? string.Empty);
            }
            else
            {
                AddFile(path, entryName ?? Path.GetFileName(path));
            }

            _sourceFile.CommitUpdate();
        }

        protected void AddFile(string path, string entryName)
        {
            OnProgress(new ArchiveProgressCancelEventArgs(path));

            _sourceFile.Add(path, entryName);
        }

        protected void AddDirectory(string path, string entryName)
        {
            // Files go first, then each subfolder gets its own directory entry before recursion,
            // so empty subfolders still appear in the archive.
            foreach (string f in Directory.GetFiles(path))
            {
                string targetEntryName = System.IO.Path.Combine(entryName, System.IO.Path.GetFileName(f));
                AddFile(f, targetEntryName);
            }

            foreach (string d in Directory.GetDirectories(path))
            {
                string targetEntryName = System.IO.Path.Combine(entryName, System.IO.Path.GetFileName(d));
                _sourceFile.AddDirectory(targetEntryName);
                AddDirectory(d, targetEntryName);
            }
        }

        public void Remove(string entryName)
        {
            _sourceFile.BeginUpdate();
            ZipEntry entry = _sourceFile.GetEntry(entryName);

            _sourceFile.Delete(entry);
            _sourceFile.CommitUpdate();
        }

        public bool Test()
        {
            // The argument asks TestArchive to check entry data as well as the headers.
            return _sourceFile.TestArchive(true);
        }

        public static bool IsArchive(string filePath)
        {
            return IsArchiveExtension(System.IO.Path.GetExtension(filePath));
        }

        public static bool IsArchiveExtension(string fileExtension)
        {
            // Lower-casing makes the check case-insensitive: ".ZIP" gives true, while ".zipx"
            // gives false.
            return fileExtension.ToLower() == DefaultExtension;
        }

        /// <summary>
        /// Returns false only when a handler set Cancel; with no subscribers it returns true.
        /// </summary>
        protected virtual bool OnProgress(ArchiveProgressCancelEventArgs args)
        {
            if (Progress != null)
            {
                Progress(this, args);
                return !args.Cancel;
            }
            return true;
        }
    }
}
