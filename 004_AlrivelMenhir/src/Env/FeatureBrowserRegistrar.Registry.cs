namespace Alrivel.Menhir.Env
{
	using System;
	using Microsoft.Win32;

	public partial class FeatureBrowserRegistrar
	{
		/// <summary>
		/// Deletes the named value under the key, in the registry view of the platform.
		/// </summary>
		private Func<string, string, bool> GetDeleteValueAction()
		{
			return (key, name) => Execute(key, k => k.DeleteValue(name, false));
		}

		/// <summary>
		/// Writes the named DWORD value under the key, in the registry view of the platform.
		/// </summary>
		private Func<string, string, int, bool> GetSetValueAction()
		{
			return (key, name, value) => Execute(key, k => k.SetValue(name, value, RegistryValueKind.DWord));
		}

		private bool Execute(string key, Action<RegistryKey> action)
		{
			try
			{
				var hive = _registry.Name.StartsWith("HKEY_LOCAL_MACHINE", StringComparison.OrdinalIgnoreCase) ? RegistryHive.LocalMachine : RegistryHive.CurrentUser;
				var view = _platform == PlatformKind.X64 ? RegistryView.Registry64 : RegistryView.Registry32;
				using (var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(hive, view))
				using (var subKey = baseKey.CreateSubKey(key))
				{
					action(subKey);
				}
				return true;
			}
			catch (Exception ex)
			{
				_log.AppendLine(ex.Message);
				return false;
			}
		}
	}
}
