/*
 * Writes or removes the browser emulation value for one executable under the Internet Explorer
 * FEATURE_BROWSER_EMULATION key and records each step in a text log. The constructor checks the
 * registry root and the executable name. Set then either deletes or sets the value, using
 * delegates from GetDeleteValueAction and GetSetValueAction.
 */
namespace Alrivel.Menhir.Env
{
	using Alrivel.Menhir.Base;
	using Microsoft.Win32;
	using System.Text;

	public partial class FeatureBrowserRegistrar
	{
		private const string RegistryKey = @"SOFTWARE\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION";

		private readonly RegistryKey _registry;
		private readonly string _appExeKeyName;
		private readonly BrowserVersionKind _browserVersion;

		/// <summary>
		/// The constructor overwrites this X86 initialiser with its platform argument.
		/// </summary>
		private readonly PlatformKind _platform = PlatformKind.X86;
		private readonly StringBuilder _log = new StringBuilder();

		public FeatureBrowserRegistrar(PlatformKind platform, RegistryKey registry, string appExeKeyName, BrowserVersionKind browserVersion)
		{
			Assertor.CheckArgumentNull("registry", registry);
			Assertor.CheckArgumentEmpty("appExeKeyName", appExeKeyName);

			_platform = platform;
			_registry = registry;
			_appExeKeyName = appExeKeyName;
			_browserVersion = browserVersion;
		}

		/// <summary>
		/// Set never clears this builder, so each call adds to it.
		/// </summary>
		public StringBuilder Log
		{
			get { return _log; }
		}

		public void Set()
		{
			_log.AppendLine("- Entries -");
			_log.AppendLine(string.Format("- Registry: {0}", _registry.Name));
			_log.AppendLine(string.Format("- Key: {0}", RegistryKey));
			_log.AppendLine(string.Format("- Name: {0}", _appExeKeyName));
			_log.AppendLine(string.Format("- Value: {0}", (int)_browserVersion));
			_log.AppendLine();
			// BrowserVersionKind.None removes the executable's value; any other kind is written as
			// its integer value. Each branch logs success or failed from the delegate's boolean
			// result.
			if (_browserVersion == BrowserVersionKind.None)
			{
				_log.Append("Deleting value: ");
				var cmd = GetDeleteValueAction();
				var res = cmd(RegistryKey, _appExeKeyName);
				_log.AppendLine(res ? "success" : "failed");
			}
			else
			{
				_log.Append("Setting value: ");
				var setter = GetSetValueAction();
				var res = setter(RegistryKey, _appExeKeyName, (int)_browserVersion);
				_log.AppendLine(res ? "success" : "failed");
			}
		}
	}
}
