/*
 * Expands a folder path in which whole segments equal to "*" stand for every subdirectory at that
 * level. The constructor splits the path into a drive or UNC root followed by the remaining
 * segments. Run first builds these into a single chain of tree nodes. It then replaces each "*"
 * node with one node per existing subdirectory, copying the rest of the chain under each. Finally
 * it collects the nodes that reach full depth and exist on disk into Items, which stays null until
 * Run is called.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Alrivel.Menhir.IO
{
	public class DynamicPath
	{
		private const string Star = "*";
		private List<string> _dynamicParts;
		private FolderTree _tree;
		private List<string> _items;
		public DynamicPath(string dynamicRoot)
		{
			dynamicRoot = IOManager.NormalizeFolderPath(dynamicRoot, IOManager.PathType.Drive);
			int index = -1;
			// For a UNC path, the root ends at the third separator, so "\\srv\share\a\*" gives the
			// root "\\srv\share" and the segments "a" and "*".
			if (IOManager.IsUncPath(dynamicRoot))
			{
				index = dynamicRoot.IndexOf(Path.DirectorySeparatorChar);
				index = dynamicRoot.IndexOf(Path.DirectorySeparatorChar, index + 1);
				index = dynamicRoot.IndexOf(Path.DirectorySeparatorChar, index + 1);
			}
			else
			{
				index = dynamicRoot.IndexOf(Path.DirectorySeparatorChar);
			}
			string driveRoot = dynamicRoot.Substring(0, index);
			string dynamicParts = dynamicRoot.Substring(index + 1).Trim(Path.DirectorySeparatorChar);

			_dynamicParts = new List<string>(dynamicParts.Split(Path.DirectorySeparatorChar));
			_dynamicParts.Insert(0, driveRoot);
		}
		public int MaxDepth
		{
			get
			{
				// The root occupies index zero, so "C:\a\*\b" has the parts [C:, a, *, b] and a
				// MaxDepth of 3.
				return _dynamicParts.Count - 1;
			}
		}
		public void Run()
		{
			// Resetting both fields lets Run be called again, and each run scans the disk anew.
			_items = new List<string>();
			_tree = null;
			FillTree();
			ReplaceTree(_tree);
			CreateItems(_tree);
		}
		private void FillTree()
		{
			FolderTree lastItem = null;
			foreach (string step in _dynamicParts)
			{
				FolderTree item = new FolderTree(step, lastItem);
				if (lastItem != null)
				{
					lastItem.Children.Add(item);
				}
				lastItem = item;
				if (_tree == null)
				{
					_tree = lastItem;
				}
			}
		}
		private void ReplaceTree(FolderTree rootItem)
		{
			// Only single-child nodes are inspected, which holds along the unexpanded chain. A "*"
			// child is replaced by one node per subdirectory that exists when Run executes, each
			// carrying clones of the segments after it.
			if (rootItem.Children.Count == 1)
			{
				FolderTree dynamicItem = rootItem.Children[0];
				if (dynamicItem.Name == Star)
				{
					rootItem.Children = new List<FolderTree>();
					string filePath = rootItem.CreatePath();
					if (Directory.Exists(filePath))
					{
						foreach (string directory in Directory.GetDirectories(filePath))
						{
							FolderTree newItem = new FolderTree(Path.GetFileName(directory), rootItem);
							foreach (FolderTree childItem in dynamicItem.Children)
							{
								newItem.Children.Add(childItem.Clone(newItem));
							}
							ReplaceTree(newItem);
							rootItem.Children.Add(newItem);
						}
					}
				}
				else
				{
					ReplaceTree(dynamicItem);
				}
			}
		}
		private void CreateItems(FolderTree rootItem)
		{
			foreach (FolderTree childItem in rootItem.Children)
			{
				// Only nodes at full depth become results. Shallower nodes, and folders that do
				// not exist, are passed over.
				if (childItem.Level == MaxDepth)
				{
					string filePath = childItem.CreatePath();
					if (Directory.Exists(filePath))
					{
						_items.Add(filePath);
					}
				}
				if (childItem.Children.Count != 0)
				{
					CreateItems(childItem);
				}
			}
		}
		public List<string> Items
		{
			get
			{
				return _items;
			}
		}
	}
}
