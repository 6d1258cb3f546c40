/*
 * Wraps a SharpZipLib ZipFile to extract, add, remove and test zip entries. Static helpers zip or
 * unzip whole directories through FastZip without needing an instance. The instance members share
 * the single _sourceFile handle; Close releases it and sets it to null, so members that read it
 * fail after Close or Dispose. Adding and removing enclose the library edits in
 * BeginUpdate/CommitUpdate pairs. The Progress event is raised with each path before a file is
 * written out or added.
 */
using System;
using System.IO;

namespace Alrivel.Menhir.IO
{
	public class ArchiveFile : IArchiveFile
	{
		private bool _disposed = false;
		private string _sourcePath = null;
    private ICSharpCode.SharpZipLib.Zip.ZipFile _sourceFile = null;

    public const string DefaultExtension = ".zip";

    public event EventHandler<ArchiveProgressCancelEventArgs> Progress;

    public ArchiveFile(string path)
      : this(path, null)
    {
    }

    public ArchiveFile(string path, string password)
    {
      _sourcePath = path;
      if (File.Exists(path))
        _sourceFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(path);
      else
        _sourceFile = ICSharpCode.SharpZipLib.Zip.ZipFile.Create(path);
      if (password != null)
        _sourceFile.Password = password;
      throw new NotImplementedException("SharpZipLib-Bugs: Use ArchiveFile.Create() or ArchiveFile.ExtractAll()");
    }

		~ArchiveFile()
		{
			Dispose(false);
		}

		public long Count
		{
			get
			{
        return _sourceFile.Count;
      }
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only an explicit Dispose closes the zip handle; the finalizer path just marks the object
		/// disposed, because managed objects must not be touched from a finalizer.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
					Close();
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
      // The second argument makes the name match case-insensitive, and FindEntry returns -1 when
      // no entry matches.
      return _sourceFile.FindEntry(entryName, true) >= 0;
    }

    public static void ExtractAll(string archivePath, string password, string fileFilter, string target)
		{
      var fastZip = new ICSharpCode.SharpZipLib.Zip.FastZip();
      if (password != null)
        fastZip.Password = password;
      fastZip.ExtractZip(archivePath, target, fileFilter);
    }

    public static void Create(string directoryPath, string password, string fileFilter, string target)
    {
      var fastZip = new ICSharpCode.SharpZipLib.Zip.FastZip();
      if (password != null)
        fastZip.Password = password;
      fastZip.CreateZip(target, directoryPath, true, fileFilter);
    }

    public void Extract(string entryName, string target)
		{
			// Archive entry names use forward slashes, so backslashes are normalised before the
			// lookup; for example "docs\a.txt" becomes "docs/a.txt".
			var sourceEntry = _sourceFile.GetEntry(entryName.Replace('\\', '/'));
			if (sourceEntry == null)
				throw new Exception(string.Format("Found no entry {0} in the archive.", entryName));
			Extract(sourceEntry, target);
		}

		private void Extract(ICSharpCode.SharpZipLib.Zip.ZipEntry entry, string target)
		{
      if (!entry.CanDecompress)
				throw new Exception(string.Format("Entry {0} can't be decompressed.", entry.Name));

			if (entry.IsFile)
				ExtractFile(entry, target);
			else if (entry.IsDirectory)
				ExtractDirectory(entry, target);
			else
				throw new Exception(string.Format("Entry {0} is not a file nor a directory.", entry.Name));
		}

    protected void ExtractFile(ICSharpCode.SharpZipLib.Zip.ZipEntry entry, string target)
		{
			// The parent directory is created and any existing file at target is removed first, so
			// extraction overwrites.
			IOHelper.EnsureDirectoryExists(Path.GetDirectoryName(target));
			IOHelper.ForceDelete(target);

			using (Stream source = _sourceFile.GetInputStream(entry))
			{
				OnProgress(new ArchiveProgressCancelEventArgs(target));

				using (Stream dest = File.Create(target))
				{
					if (!source.CanRead || !dest.CanWrite)
						throw new Exception("Eighter archive stream could not be read or target stream could not be written.");

					// Copies in 4 KB chunks until Read returns zero.
					byte[] buffer = new byte[4096];
					int read = 0;
					do
					{
						read = source.Read(buffer, 0, buffer.Length);
						if (read <= 0)
							break;
						dest.Write(buffer, 0, read);
					} while (read > 0);
				}
			}
		}

    protected void ExtractDirectory(ICSharpCode.SharpZipLib.Zip.ZipEntry entry, string target)
		{
      // Scans every entry, because a directory's contents are stored as separate entries whose
      // names start with the directory's name.
      var containerEntriesEnumerator = _sourceFile.GetEnumerator();
		  while (containerEntriesEnumerator.MoveNext())
      {
        ICSharpCode.SharpZipLib.Zip.ZipEntry sourceEntry = (ICSharpCode.SharpZipLib.Zip.ZipEntry) containerEntriesEnumerator.Current;
				if (sourceEntry.Name != entry.Name && sourceEntry.Name.StartsWith(entry.Name))
				{
					// For entry "docs/" and member "docs/sub/a.txt", the relative part "sub/a.txt"
					// becomes target\sub\a.txt.
					string targetPath = Path.Combine(target, sourceEntry.Name.Substring(entry.Name.Length).Replace('/', '\\'));
					// The resolved path must begin with the full target path plus a trailing
					// separator, so a name such as "docs/../../x" that resolves elsewhere is
					// rejected before anything is written.
					string targetRoot = Path.GetFullPath(target).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
					if (!Path.GetFullPath(targetPath).StartsWith(targetRoot, StringComparison.OrdinalIgnoreCase))
						throw new Exception(string.Format("Entry {0} lies outside the target directory.", sourceEntry.Name));
					if (sourceEntry.IsDirectory)
					{
						IOHelper.EnsureDirectoryExists(targetPath);
					}
					else if (sourceEntry.IsFile)
					{
						IOHelper.EnsureDirectoryExists(Path.GetDirectoryName(targetPath));
            ExtractFile(sourceEntry, targetPath);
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
      // All edits between BeginUpdate and CommitUpdate are written to the archive as one update.
      _sourceFile.BeginUpdate();
			// A directory maps to entries under entryName, where an empty name means the archive
			// root; a file defaults to its bare file name.
			if (Directory.Exists(path))
				AddDirectory(path, entryName ?? string.Empty);
			else
				AddFile(path, entryName ?? Path.GetFileName(path));
      _sourceFile.CommitUpdate();
    }

		protected void AddFile(string path, string entryName)
		{
			OnProgress(new ArchiveProgressCancelEventArgs(path));
      _sourceFile.Add(path, entryName);
		}

		protected void AddDirectory(string path, string entryName)
		{
			// Files are added before subdirectories; each subdirectory gets its own directory
			// entry and is then recursed into with the extended name prefix.
			string[] files = Directory.GetFiles(path);
			for (int i = 0; i < files.Length; i++)
			{
				string file = files[i];
				string containerName = Path.Combine(entryName, Path.GetFileName(file));
				AddFile(file, containerName);
			}

			string[] directories = Directory.GetDirectories(path);
			foreach (string directory in directories)
			{
				string containerName = Path.Combine(entryName, Path.GetFileName(directory));
        _sourceFile.AddDirectory(containerName);
				AddDirectory(directory, containerName);
			}
		}

		public void Remove(string entryName)
		{
      _sourceFile.BeginUpdate();
			var entry = _sourceFile.GetEntry(entryName);
      _sourceFile.Delete(entry);
      _sourceFile.CommitUpdate();
		}

		public bool Test()
		{
      return _sourceFile.TestArchive(true);
		}

		public static bool IsArchive(string filePath)
		{
			return IsArchiveExtension(Path.GetExtension(filePath));
		}

		public static bool IsArchiveExtension(string fileExtension)
		{
			// Compares against ".zip" after lowercasing, so ".ZIP" matches but an empty extension
			// does not.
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
