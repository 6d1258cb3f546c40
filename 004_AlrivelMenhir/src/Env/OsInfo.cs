namespace Alrivel.Menhir.Env
{
	using System;

	/// <summary>
	/// The operating system the program runs on.
	/// </summary>
	public class OsInfo
	{
		private static OsInfo _instance;

		public static OsInfo Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new OsInfo();
				}
				return _instance;
			}
		}

		/// <summary>
		/// X64 on a 64-bit operating system, else X86.
		/// </summary>
		public PlatformKind Architecture
		{
			get { return Environment.Is64BitOperatingSystem ? PlatformKind.X64 : PlatformKind.X86; }
		}

		/// <summary>
		/// True on Windows Vista (NT 6.0) or later; false off Windows.
		/// </summary>
		public bool IsVistaOrHigher
		{
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; }
		}
	}
}
