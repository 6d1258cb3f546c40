/*
 * Adds a folder to the Explorer navigation pane for the current user by writing shell namespace
 * registry entries under HKEY_CURRENT_USER, and removes them again. Callers set ClsId, FolderName
 * and TargetFolderPath, and optionally the icon and sort index, before Register. Register writes
 * the same class structure under both the normal and the Wow6432Node CLSID path, then adds a
 * desktop namespace entry and a hide-desktop-icon flag. Unregister deletes each of these, skipping
 * any that are absent.
 */
namespace Alrivel.Menhir.Env
{
	using Alrivel.Menhir.Base;
	using Microsoft.Win32;
	using System;
	using System.Linq;
	using System.Text;

	public class WindowsExplorerFolderRegistrar
	{
		/// <summary>
		/// DWORD 1 is used both to pin the folder to the navigation tree and to set its
		/// hide-desktop-icon flag.
		/// </summary>
		private const uint Active = 0x00000001;
		private const string DefaultInProcServer = @"%systemroot%\system32\shell32.dll";
		private const string DefaultFolderStructureInstanceType = "{0E5AAE11-A475-4c5b-AB00-C66DE400274E}";
		private const uint DefaultFoderAttributes = 0x00000011;
		private const int DefaultShellFolderAttributes = unchecked((int)0xF080004D);
		private const uint DefaultFolderValueFlags = 0x00000028;
		private const bool RegisterAsTopNameSpace = true;
		private const bool HideNameSpaceOnDesktop = true;

		public Guid ClsId { get; set; }
		public string FolderName { get; set; }
		public string TargetFolderPath { get; set; }
		public string DefaultIconPath { get; set; }
		public uint? SortOrderIndex { get; set; }
		public StringBuilder Log { get; private set; } = new StringBuilder();

		/// <summary>
		/// The doubled braces in these interpolated strings emit literal braces, so each path ends
		/// in the GUID wrapped in { }.
		/// </summary>
		public string ClassWow64RootKeyPath => $@"Software\Classes\Wow6432Node\CLSID\{{{ClsId}}}";

		public string ClassRootKeyPath => $@"Software\Classes\CLSID\{{{ClsId}}}";

		public string NameSpaceRootKeyPath => $@"Software\Microsoft\Windows\CurrentVersion\Explorer\Desktop\NameSpace\{{{ClsId}}}";

		public string HideDesktopIconsRootKeyPath => @"Software\Microsoft\Windows\CurrentVersion\Explorer\HideDesktopIcons\NewStartPanel";

		/// <summary>
		/// All required properties are checked before any key is touched, so a missing value throws
		/// without writing anything.
		/// </summary>
		public void Register()
		{
			if (ClsId == Guid.Empty)
			{
				throw new Exception($"Property {nameof(ClsId)} must not be Guid.Empty");
			}
			if (string.IsNullOrWhiteSpace(FolderName))
			{
				throw new Exception("Property " + nameof(FolderName) + " must not be Empty");
			}
			if (string.IsNullOrWhiteSpace(TargetFolderPath))
			{
				throw new Exception("Property " + nameof(TargetFolderPath) + " must not be Empty");
			}

			Log.AppendLine($"Creating registry key structure HKEY_CURRENT_USER\\'{ClassRootKeyPath}'");
			using (var key = Registry.CurrentUser.OpenOrCreateKey(ClassRootKeyPath))
			{
				Register(key);
			}

			Log.AppendLine($"Creating registry key structure HKEY_CURRENT_USER\\'{ClassWow64RootKeyPath}'");
			using (var key = Registry.CurrentUser.OpenOrCreateKey(ClassWow64RootKeyPath))
			{
				Register(key);
			}

			// Only the default value of the desktop NameSpace entry is set, holding the folder
			// name.
			using (var key = Registry.CurrentUser.OpenOrCreateKey(NameSpaceRootKeyPath))
			{
				key.SetValue(string.Empty, FolderName);
			}

			// The flag is stored as a value named by the braced CLSID in the shared NewStartPanel
			// key, not as a subkey.
			using (var rootKey = Registry.CurrentUser.OpenOrCreateKey(HideDesktopIconsRootKeyPath))
			{
				rootKey.SetValue($"{{{ClsId}}}", Active, RegistryValueKind.DWord);
			}
		}

		/// <summary>
		/// Writes one class definition under the given key: the name, pin flag, optional sort
		/// order, icon, in-process server, an Instance property bag pointing at TargetFolderPath,
		/// and ShellFolder attributes.
		/// </summary>
		private void Register(RegistryKey rootKey)
		{
			rootKey.SetValue(string.Empty, FolderName);
			rootKey.SetValue("System.IsPinnedToNameSpaceTree", Active, RegistryValueKind.DWord);
			if (SortOrderIndex.HasValue)
			{
				rootKey.SetValue("SortOrderIndex", SortOrderIndex.Value, RegistryValueKind.DWord);
			}

			// The DefaultIcon subkey is created even without an icon path; it is then left with no
			// default value.
			using (var key = rootKey.OpenOrCreateKey(@"DefaultIcon"))
			{
				if (!string.IsNullOrEmpty(DefaultIconPath))
				{
					key.SetValue(string.Empty, DefaultIconPath, RegistryValueKind.ExpandString);
				}
			}

			// ExpandString lets the %systemroot% variable in the server path be expanded when the
			// value is read.
			using (var key = rootKey.OpenOrCreateKey(@"InProcServer32"))
			{
				key.SetValue(string.Empty, DefaultInProcServer, RegistryValueKind.ExpandString);
			}

			using (var key = rootKey.OpenOrCreateKey(@"Instance"))
			{
				key.SetValue("CLSID", DefaultFolderStructureInstanceType);
				using (var propertyBagKey = key.OpenOrCreateKey(@"InitPropertyBag"))
				{
					propertyBagKey.SetValue("Attributes", DefaultFoderAttributes, RegistryValueKind.DWord);
					propertyBagKey.SetValue("TargetFolderPath", TargetFolderPath);
				}
			}

			using (var key = rootKey.OpenOrCreateKey(@"ShellFolder"))
			{
				key.SetValue("Attributes", DefaultShellFolderAttributes, RegistryValueKind.DWord);
				key.SetValue("FolderValueFlags", DefaultFolderValueFlags, RegistryValueKind.DWord);
			}
		}

		/// <summary>
		/// Each key is probed with OpenSubKey first, because DeleteSubKeyTree throws when the
		/// subkey does not exist.
		/// </summary>
		public void Unregister()
		{
			using (var key = Registry.CurrentUser.OpenSubKey(ClassRootKeyPath))
			{
				if (key != null)
				{
					Registry.CurrentUser.DeleteSubKeyTree(ClassRootKeyPath);
				}
			}

			using (var key = Registry.CurrentUser.OpenSubKey(ClassWow64RootKeyPath))
			{
				if (key != null)
				{
					Registry.CurrentUser.DeleteSubKeyTree(ClassWow64RootKeyPath);
				}
			}

			using (var key = Registry.CurrentUser.OpenSubKey(NameSpaceRootKeyPath))
			{
				if (key != null)
				{
					Registry.CurrentUser.DeleteSubKeyTree(NameSpaceRootKeyPath);
				}
			}

			// Opened writable because a value, not a key, is removed here. Both the name check and
			// throwOnMissingValue false tolerate an absent value.
			using (var rootKey = Registry.CurrentUser.OpenSubKey(HideDesktopIconsRootKeyPath, true))
			{
				if (rootKey != null)
				{
					var keyName = $"{{{ClsId}}}";
					if (rootKey.GetValueNames().Any(x => x == keyName))
					{
						rootKey.DeleteValue($"{{{ClsId}}}", false);
					}
				}
			}
		}
	}
}
