/*
 * Discovers installed .NET Framework versions by reading the NDP setup key under
 * HKEY_LOCAL_MACHINE. Each version is described by an enum value, a runtime folder name and the
 * registry's version string. All() yields entries lazily, and FindRuntime and Find search its
 * results. The install paths combine the runtime folder name with the Microsoft.NET directory
 * beside the system directory.
 */
namespace Alrivel.Menhir.Env
{
	using Alrivel.Menhir.IO;
	using Microsoft.Win32;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;

	[DebuggerDisplay("Framework {Version}, RT={RunTimeVersionString}, V={VersionString}")]
	public class DotNetFrameworkInfo
	{
		/// <summary>
		/// Cached by DotNetRoot on first read.
		/// </summary>
		private static string _dotNetRoot;

		public enum FrameworkVersion
		{
			V20,
			V30,
			V35,
			V40,
			V45,
			V451,
			V452,
			V46,
			V461
		};

		public FrameworkVersion Version { get; private set; }

		public string VersionString { get; private set; }

		public string RunTimeVersionString { get; private set; }

		public static string DotNetRoot
		{
			get
			{
				if (_dotNetRoot == null)
				{
					// For example, a system directory of C:\Windows\System32 gives
					// C:\Windows\Microsoft.NET.
					_dotNetRoot = IOManager.PathCombine(new DirectoryInfo(Environment.SystemDirectory).Parent.FullName, "Microsoft.NET");
				}
				return _dotNetRoot;
			}
		}

		public string InstallPathX86
		{
			get
			{
				return IOManager.PathCombine(DotNetRoot, "Framework", RunTimeVersionString);
			}
		}

		public string InstallPathX64
		{
			get
			{
				return IOManager.PathCombine(DotNetRoot, "Framework64", RunTimeVersionString);
			}
		}

		/// <summary>
		/// Tries ever shorter forms of the running CLR version against each entry's runtime folder
		/// name: four parts, then major.minor.build, then major.minor. Example: 4.0.30319.42000
		/// first looks for v4.0.30319.42000, then matches v4.0.30319. Returns null when nothing
		/// matches.
		/// </summary>
		public static DotNetFrameworkInfo FindRuntime()
		{
			// Materialised once so the three searches do not reread the registry.
			var frameworks = All().ToArray();
			var searchName = string.Format("v{0}", Environment.Version);
			var result = frameworks.FirstOrDefault(fw => fw.RunTimeVersionString == searchName);
			if (result != null)
			{
				return result;
			}
			searchName = string.Format("v{0}.{1}.{2}", Environment.Version.Major, Environment.Version.Minor, Environment.Version.Build);
			result = frameworks.FirstOrDefault(fw => fw.RunTimeVersionString == searchName);
			if (result != null)
			{
				return result;
			}
			searchName = string.Format("v{0}.{1}", Environment.Version.Major, Environment.Version.Minor);
			result = frameworks.FirstOrDefault(fw => fw.RunTimeVersionString == searchName);
			if (result != null)
			{
				return result;
			}
			return null;
		}

		public static DotNetFrameworkInfo Find(FrameworkVersion version)
		{
			return All().FirstOrDefault(fw => fw.Version == version);
		}

		/// <summary>
		/// This is an iterator, so the registry key stays open until enumeration finishes or the
		/// enumerator is disposed. A missing NDP key yields an empty sequence.
		/// </summary>
		public static IEnumerable<DotNetFrameworkInfo> All()
		{
			using (var installedVersionsKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP"))
			{
				if (installedVersionsKey != null)
				{
					// Subkeys are walked in the reverse of the order the registry returns them,
					// and results come out in that reversed order.
					var revert = installedVersionsKey.GetSubKeyNames().Reverse();
					foreach (var keyName in revert)
					{
						// Only names starting with "v" are looked at, and of those only the exact
						// names below produce an entry.
						if (keyName.StartsWith("v"))
						{
							using (var currentVersionKey = installedVersionsKey.OpenSubKey(keyName))
							{
								if (keyName == "v2.0.50727")
								{
									yield return new DotNetFrameworkInfo
									{
										Version = FrameworkVersion.V20,
										RunTimeVersionString = "v2.0.50727",
										VersionString = currentVersionKey.GetValue("Version") as string
									};
								}
								else if (keyName == "v3.0")
								{
									yield return new DotNetFrameworkInfo
									{
										Version = FrameworkVersion.V30,
										RunTimeVersionString = "v3.0",
										VersionString = currentVersionKey.GetValue("Version") as string
									};
								}
								else if (keyName == "v3.5")
								{
									yield return new DotNetFrameworkInfo
									{
										Version = FrameworkVersion.V35,
										RunTimeVersionString = "v3.5",
										VersionString = currentVersionKey.GetValue("Version") as string
									};
								}
								else if (keyName == "v4")
								{
									using (var clientFolderKey = currentVersionKey.OpenSubKey("Client"))
									{
										using (var fullFolderKey = currentVersionKey.OpenSubKey("Full"))
										{
											// Full is preferred over Client when both subkeys
											// exist; with neither, no v4 entry is produced.
											RegistryKey versionFolderKey = fullFolderKey ?? clientFolderKey;
											if (versionFolderKey != null)
											{
												var ver = FrameworkVersion.V40;
												// Release is unboxed straight to int, so it must be
												// present as a DWORD for this line to succeed.
												var release = (int)versionFolderKey.GetValue("Release");
												// Thresholds are tested from highest down and the
												// first match wins. A release below the lowest one
												// keeps V40, and exactly 379893 maps to V452.
												if (release >= 394254)
												{
													ver = FrameworkVersion.V461;
												}
												else if (release >= 393295)
												{
													ver = FrameworkVersion.V46;
												}
												else if (release >= 379893)
												{
													ver = FrameworkVersion.V452;
												}
												else if (release >= 378675)
												{
													ver = FrameworkVersion.V451;
												}
												else if (release >= 378389)
												{
													ver = FrameworkVersion.V45;
												}

												// Every 4.x entry shares the v4.0.30319 runtime
												// folder name.
												yield return new DotNetFrameworkInfo
												{
													Version = ver,
													RunTimeVersionString = "v4.0.30319",
													VersionString = versionFolderKey.GetValue("Version") as string
												};
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
