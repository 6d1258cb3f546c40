/*
 * Wraps a System.IO.Compression zip archive behind IArchiveFile, keeping one open ZipArchive for
 * the object's lifetime. Extraction resolves an entry by name and then either copies one file or
 * walks every entry under a directory prefix. Adding recurses through a directory, creating file
 * entries and explicit folder entries. Before each file is extracted or added, the Progress event
 * is raised, and a handler that cancels makes that file be skipped. Removal briefly swaps the
 * shared archive for one opened in Update mode and then reopens it for reading.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Alrivel.Menhir.IO
{
	public class DotNetZipArchiveFile : IArchiveFile
	{
		public const string DefaultExtension = ".zip";
		private bool _disposed;
		private string _sourcePath;
		private ZipArchive _sourceFile;
		public event EventHandler<ArchiveProgressCancelEventArgs> Progress;
		public DotNetZipArchiveFile(string path) : this(path, null) {}
		/// <summary>
		/// A new file is opened in Create mode, where entries can only be added. An existing file
		/// is opened in Read mode, where entries can only be listed and read.
		/// </summary>
		public DotNetZipArchiveFile(string path, string password = null)
		{
			_sourcePath = path;
			if (File.Exists(path))
			{
				_sourceFile = ZipFile.Open(path, ZipArchiveMode.Read);
			}
			else
			{
				_sourceFile = ZipFile.Open(path, ZipArchiveMode.Create);
			}
			if (password != null)
			{
				throw new NotSupportedException("Passwords is currently not supported by .Net");
			}
		}
		/// <summary>
		/// The finalizer passes false, so it only marks the object disposed and leaves the managed
		/// ZipArchive alone.
		/// </summary>
		~DotNetZipArchiveFile()
		{
			Dispose(false);
		}
		public long Count
		{
			get
			{
				return _sourceFile.Entries.Count;
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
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
		/// <summary>
		/// Nulling the field lets Close and Dispose run more than once without disposing the
		/// archive twice.
		/// </summary>
		public void Close()
		{
			if (_sourceFile != null)
			{
				_sourceFile.Dispose();
				_sourceFile = null;
			}
		}
		public bool Contains(string entryName)
		{
			// Zip entry names use forward slashes, so Windows-style separators in the requested
			// name are converted before the comparison.
			return _sourceFile.Entries.Any(x => x.FullName == entryName.Replace('\\', '/'));
		}
		public static void ExtractAll(string archivePath, string target)
		{
			ZipFile.ExtractToDirectory(archivePath, target);
		}
		public static void Create(string directoryPath, string target)
		{
			ZipFile.CreateFromDirectory(directoryPath, target);
		}
		public void Extract(string entryName, string target)
		{
			ZipArchiveEntry entryFile = _sourceFile.GetEntry(entryName.Replace('\\', '/'));
			if (entryFile == null)
			{
				throw new Exception(String.Format("Found no entry {0} in the archive.", entryName));
			}
			Extract(entryFile, target);
		}
		/// <summary>
		/// Entries whose names end in a slash or backslash are treated as folders, and their whole
		/// subtree is extracted.
		/// </summary>
		private void Extract(ZipArchiveEntry entry, string target)
		{
			if (IsDirectoryEntry(entry))
			{
				ExtractDirectory(entry, target);
			}
			else
			{
				ExtractFile(entry, target);
			}
		}
		protected void ExtractFile(ZipArchiveEntry entry, string target)
		{
			// A handler that sets Cancel skips only this file, and the caller goes on with the
			// next one.
			if (!OnProgress(new ArchiveProgressCancelEventArgs(target)))
			{
				return;
			}
			IOManager.EnsureDirectoryExists(Path.GetDirectoryName(target));
			// Any existing file at the target is removed before File.Create writes the new
			// content.
			IOManager.ForceDelete(target, false);
			using (Stream archiveStream = entry.Open())
			{
				using (FileStream targetStream = File.Create(target))
				{
					if (archiveStream.CanRead && targetStream.CanWrite)
					{
						byte[] buffer = new byte[4096];
						int readLength = 0;
						do
						{
							// Copies in 4096-byte chunks until Read returns zero at the end of the
							// entry.
							readLength = archiveStream.Read(buffer, 0, buffer.Length);
							if (readLength <= 0)
							{
								break;
							}
							targetStream.Write(buffer, 0, readLength);
						} while (readLength > 0);
					}
					else
					{
						throw new Exception("Eighter archive stream could not be read or target stream could not be written.");
					}
				}
			}
		}
		private bool IsDirectoryEntry(ZipArchiveEntry entry)
		{
			return entry.FullName.EndsWith("/") || entry.FullName.EndsWith("\\");
		}
		protected void ExtractDirectory(ZipArchiveEntry entry, string target)
		{
			foreach (ZipArchiveEntry childEntry in _sourceFile.Entries)
			{
				// Every entry in the archive is scanned, and those whose names start with the
				// folder's name are its descendants. For example, folder "docs/" and entry
				// "docs/a/b.txt" give target\a\b.txt.
				if (childEntry.FullName != entry.FullName && childEntry.FullName.StartsWith(entry.FullName))
				{
					string childTarget = Path.Combine(target, childEntry.FullName.Substring(entry.FullName.Length).Replace('/', '\\'));
					// Rejects an entry whose relative part, such as "../x", resolves outside the
					// target folder, so nothing is written there.
					if (!IsInsideFolder(target, childTarget))
					{
						throw new IOException(String.Format("Entry {0} lies outside the target folder.", childEntry.FullName));
					}
					if (IsDirectoryEntry(childEntry))
					{
						IOManager.EnsureDirectoryExists(childTarget);
					}
					else
					{
						IOManager.EnsureDirectoryExists(Path.GetDirectoryName(childTarget));
						ExtractFile(childEntry, childTarget);
					}
				}
			}
		}
		private static bool IsInsideFolder(string folder, string path)
		{
			string folderPath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			// The trailing separator stops a sibling such as "C:\outside" from matching the folder
			// "C:\out" by prefix. The comparison ignores case.
			if (!folderPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				folderPath += Path.DirectorySeparatorChar;
			}
			string fullPath = Path.GetFullPath(path);
			return fullPath.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase);
		}
		public void Add(string path)
		{
			Add(path, null);
		}
		public void Add(string path, string entryName)
		{
			if (Directory.Exists(path))
			{
				// A directory added without an entry name puts its contents at the archive root. A
				// file added without one keeps its own file name.
				AddDirectory(path, entryName ?? string.Empty);
			}
			else
			{
				AddFile(path, entryName ?? Path.GetFileName(path));
			}
		}
		protected void AddFile(string path, string entryName)
		{
			if (!OnProgress(new ArchiveProgressCancelEventArgs(path)))
			{
				return;
			}
			_sourceFile.CreateEntryFromFile(path, entryName);
		}
		protected void AddDirectory(string path, string entryName)
		{
			// Files are added first. Each subdirectory then gets an explicit entry ending in "/",
			// so empty folders survive, before recursing into it.
			foreach (string childFile in Directory.GetFiles(path))
			{
				// Path.Combine joins nested entry names with backslashes, which are turned into forward slashes.
				string childEntryName = Path.Combine(entryName, Path.GetFileName(childFile)).Replace('\\', '/');
				AddFile(childFile, childEntryName);
			}
			foreach (string childDirectory in Directory.GetDirectories(path))
			{
				string childEntryName = Path.Combine(entryName, Path.GetFileName(childDirectory)).Replace('\\', '/');
				_sourceFile.CreateEntry(childEntryName + "/");
				AddDirectory(childDirectory, childEntryName);
			}
		}
		/// <summary>
		/// Deleting needs Update mode, so the archive is reopened in it for the deletion and then
		/// opened for reading again.
		/// </summary>
		public void Remove(string entryName)
		{
			// The read-only archive must be released before the same file can be opened again in
			// Update mode.
			_sourceFile.Dispose();
			try
			{
				using (ZipArchive archive = ZipFile.Open(_sourcePath, ZipArchiveMode.Update))
				{
					ZipArchiveEntry entry = archive.GetEntry(entryName.Replace('\\', '/'));
					if (entry == null)
					{
						throw new Exception(String.Format("Found no entry {0} in the archive.", entryName));
					}
					entry.Delete();
				}
			}
			finally
			{
				// The archive is reopened for reading even when the entry is missing or the delete
				// fails, so later calls still have an open archive.
				_sourceFile = ZipFile.Open(_sourcePath, ZipArchiveMode.Read);
			}
		}
		public bool Test()
		{
			return true;
		}
		public static bool IsArchive(string filePath)
		{
			return IsArchiveExtension(Path.GetExtension(filePath));
		}
		public static bool IsArchiveExtension(string fileExtension)
		{
			// Expects the extension with its dot, as Path.GetExtension returns it. The match
			// ignores case, so "A.ZIP" counts.
			return fileExtension.ToLower() == DefaultExtension;
		}
		protected virtual bool OnProgress(ArchiveProgressCancelEventArgs args)
		{
			// With no handlers attached, the work always proceeds. Otherwise the handler's Cancel
			// flag decides.
			if (Progress != null)
			{
				Progress(this, args);
				return !args.Cancel;
			}
			return true;
		}
	}
}
