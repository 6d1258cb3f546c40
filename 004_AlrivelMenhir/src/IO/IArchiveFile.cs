/*
 * Declares the operations an archive wrapper offers: add, extract, remove, count and look up
 * entries by name. It also declares a cancellable Progress event whose arguments carry the path
 * being processed.
 */
using System;
using System.ComponentModel;

namespace Alrivel.Menhir.IO
{
	public interface IArchiveFile : IDisposable
	{
		void Close();
		bool Contains(string entryName);
		event EventHandler<ArchiveProgressCancelEventArgs> Progress;
		void Extract(string entryName, string target);
		void Add(string path, string entryName);
		void Remove(string entryName);
		long Count { get; }
		bool Test();
	}
	public class ArchiveProgressCancelEventArgs : CancelEventArgs
	{
		public ArchiveProgressCancelEventArgs(string file)
		{
			File = file;
		}
		public string File { get; private set; }
	}
}
