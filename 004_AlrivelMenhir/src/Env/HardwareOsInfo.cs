/*
 * Provides machine identifiers from the registry, disk volumes and network adapters through a
 * lazily created shared instance. Processor speed and the two volume serials are read once and
 * kept in static fields for the life of the process. MAC addresses are queried afresh on every
 * read.
 */
namespace Alrivel.Menhir.Env
{
	using Alrivel.Menhir.Base;
	using Alrivel.Menhir.Native;
	using Microsoft.Win32;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Net.NetworkInformation;

	public class HardwareOsInfo
	{
		private static HardwareOsInfo _instance;
		private static uint? _processorSpeed;
		private static uint? _executingVolumeSerial;
		private static uint? _systemVolumeSerial;

		public static HardwareOsInfo Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new HardwareOsInfo();
				}
				return _instance;
			}
		}

		public uint ProcessorSpeed
		{
			get
			{
				if (!_processorSpeed.HasValue)
				{
					const string processorSpeedKey = @"HARDWARE\DESCRIPTION\System\CentralProcessor\0";
					// Reads the ~MHz value of the first processor. The key and value must both
					// exist, or this line throws.
					using (var key = Registry.LocalMachine.OpenSubKey(processorSpeedKey))
					{
						_processorSpeed = uint.Parse(key.GetValue("~MHz").ToString());
					}
				}
				return _processorSpeed.Value;
			}
		}

		public uint ExecutingVolumeSerial
		{
			get
			{
				if (!_executingVolumeSerial.HasValue)
				{
					// Set to 0 before the lookup, so a path with no root still caches 0. A lookup
					// that throws also leaves 0 cached for later reads.
					_executingVolumeSerial = 0;

					var location = Path.GetPathRoot(AssemblyHelper.PeakAssembly.Location);

					if (!string.IsNullOrEmpty(location))
					{
						// Only the first character of the root is passed, for example 'C' from
						// "C:\".
						var diskKey = location[0];
						_executingVolumeSerial = Kernel32Wrapper.GetVolumeSerial(diskKey);
					}
				}
				return _executingVolumeSerial.Value;
			}
		}

		public uint SystemVolumeSerial
		{
			get
			{
				if (!_systemVolumeSerial.HasValue)
				{
					// Follows the same caching and fallback steps as ExecutingVolumeSerial, but
					// uses the system directory's drive.
					_systemVolumeSerial = 0;

					var systemDir = Environment.SystemDirectory;
					var location = Path.GetPathRoot(systemDir);

					if (!string.IsNullOrEmpty(location))
					{
						var diskKey = location[0];
						_systemVolumeSerial = Kernel32Wrapper.GetVolumeSerial(diskKey);
					}
				}
				return _systemVolumeSerial.Value;
			}
		}

		/// <summary>
		/// The physical addresses of the network interfaces (e.g. "00155D012A3B"), without
		/// empty ones.
		/// </summary>
		public IEnumerable<string> MacAddresses
		{
			get
			{
				// ToList takes a snapshot of the adapters at the time of the read.
				return NetworkInterface.GetAllNetworkInterfaces()
					.Select(n => n.GetPhysicalAddress().ToString())
					.Where(a => a.Length != 0)
					.ToList();
			}
		}
	}
}
