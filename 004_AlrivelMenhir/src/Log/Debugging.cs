using System.Diagnostics;

namespace Alrivel.Menhir.Log {
	/// <summary>
	/// <para>Stellt einige Eigenschaften zur Verfügung bezüglich der Methoden zum Debuggen.</para>
	/// <para>Provides some properties regarding the methods for debugging.</para>
	/// </summary>
	public static class Debugging {

		#region Modes
		/// <summary>
		/// <para>
		/// Gibt an ob dieses Programm im Debugmodus kompiliert wurde.
		/// <c>True</c>
		/// für
		/// den Debugmodus. Andernfalls
		/// <c>false</c>
		/// .
		/// </para>
		/// <para>
		/// Specifies whether this program was compiled in debug mode.
		/// <c>True</c>
		/// for the debug mode. Otherwise
		/// <c>false</c>
		/// .
		/// </para>
		/// </summary>
		public static bool IsDebugMode {
			#if DEBUG
			get { return true; }
			#else
			get { return false; }
			#endif
		}

		/// <summary>
		/// <para>
		/// Gibt an ob dieses Programm im Releasemodus kompiliert wurde.
		/// <c>True</c>
		/// für
		/// den Releasemodus. Andernfalls
		/// <c>false</c>
		/// .
		/// </para>
		/// <para>
		/// Specifies whether this program was compiled in release mode.
		/// <c>True</c>
		/// for the release mode. Otherwise
		/// <c>false</c>
		/// .
		/// </para>
		/// </summary>
		public static bool IsReleaseMode {
			#if DEBUG
			get { return false; }
			#else
			get { return true; }
			#endif
		}

		/// <summary>
		/// <para>
		/// Gibt an ob dieses Programm im Debugger-Modus läuft.
		/// <c>True</c>
		/// für den Debugger-Modus. Andernfalls
		/// <c>false</c>
		/// .
		/// </para>
		/// <para>
		/// Specifies whether this program is running in debugger mode.
		/// <c>True</c>
		/// for the debugger mode. Otherwise
		/// <c>false</c>
		/// .
		/// </para>
		/// </summary>
		public static bool IsDebuggerMode {
			get { return (IsDebugMode && Debugger.IsAttached); }
		}
		#endregion
	}
}
