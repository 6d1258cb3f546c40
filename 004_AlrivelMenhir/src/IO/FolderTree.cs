using System.Collections.Generic;
using System.IO;

namespace Alrivel.Menhir.IO
{
	/// <summary>
	/// A folder name in a tree of folders; the root holds the drive or server part.
	/// </summary>
	public class FolderTree
	{
		public FolderTree(string name, FolderTree parent)
		{
			Name = name;
			Parent = parent;
			Children = new List<FolderTree>();
		}

		public string Name { get; private set; }

		public FolderTree Parent { get; private set; }

		public List<FolderTree> Children { get; set; }

		/// <summary>
		/// The depth below the root, which is 0.
		/// </summary>
		public int Level
		{
			get { return Parent == null ? 0 : Parent.Level + 1; }
		}

		/// <summary>
		/// The full path from the root down to this folder.
		/// </summary>
		public string CreatePath()
		{
			return Parent == null ? Name + Path.DirectorySeparatorChar : Path.Combine(Parent.CreatePath(), Name);
		}

		/// <summary>
		/// A deep copy of this node and its children, hung below the given parent.
		/// </summary>
		public FolderTree Clone(FolderTree parent)
		{
			var copy = new FolderTree(Name, parent);
			foreach (var child in Children)
			{
				copy.Children.Add(child.Clone(copy));
			}
			return copy;
		}
	}
}
