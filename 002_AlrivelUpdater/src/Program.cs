/*
 * Entry point of an updater that picks one mode from its command-line flags: the generator or
 * settings form, an info box, an update check that returns exit code 2 when an update exists, a
 * cleanup run, or the update itself. By default it copies its own directory to a temp folder and
 * starts that copy with -execute, its pid in -waitpid and the app and install base paths. The copy
 * waits for those processes, then downloads and installs through a handler chosen by the server
 * address, and finally starts the installed Updater.exe with -remove to delete the copy. The
 * update runs on a BackgroundWorker while a ProgressForm runs the message loop, and lazily created
 * static fields share the handler, form and temp paths across these steps.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Env;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Utils;
using Alrivel.Updater.Properties;

namespace Alrivel.Updater
{
	internal static class Program
	{
		#region - Private Fields -
		private static string _tempUpdaterPath = null;
		/// <summary>
		/// Once set, the timestamped name stays fixed for the run, so the folder created in
		/// ExecuteUpdate is the same one deleted in the finally block of Worker_DoWork.
		/// </summary>
		private static string _tempDowloadPath = null;
		private static ProgressForm _progressForm = null;
		private static UpdateHandler _handler = null;
		/// <summary>
		/// Shared flag set read by every mode; the elevation branch of Main rewrites its waitpid
		/// value before turning it back into an argument string.
		/// </summary>
		private static CommandLineParameter _cmdLine = new CommandLineParameter();
		/// <summary>
		/// Set from the product's WebUrl during the update; until then WebUrl falls back to the
		/// update server address.
		/// </summary>
		private static Uri _webUrl = null;
		/// <summary>
		/// Set only in ExecuteUpdate; Handler_Progress reports through it only when it is non-null.
		/// </summary>
		private static System.ComponentModel.BackgroundWorker _worker = null;
		#endregion

		#region - Privates Constants -
		/// <summary>
		/// Separates pids in a waitpid value, e.g. "4120,3388".
		/// </summary>
		const char DefaultDelimiter = ',';
		const string GeneratorCliFlag = "generator";
		const string SettingsCliFlag = "settings";
		const string InfoCliFlag = "info";
		const string SilentCliFlag = "silent";
		const string DebugCliFlag = "debug";
		const string ExecuteCliFlag = "execute";
		const string WaitpidCliFlag = "waitpid";
		const string HasupdatesCliFlag = "hasupdates";
		const string ElevatedCliFlag = "elevated";
		const string RemoveCliFlag = "remove";
		const string MaxversionCliFlag = "maxversion";
		const string AppBaseCliFlag = "appBase";
		const string InstallbaseCliFlag = "installbase";
		const string DelayCliFlag = "delay";
		const string UpdaterExeName = "Updater.exe";
		const string UpdaterConfigName = "Updater.cfgx";
		const string UpdaterTempDirName = ".alrivel.updater.app";
		const string UpdateFolderNamePart = ".alrivel.update";
		#endregion

		#region - Internal Properties -
		/// <summary>
		/// Set by -silent and forced to true by -hasupdates; when true, error and warning message
		/// boxes are skipped.
		/// </summary>
		internal static bool Silent { get; private set; } = false;

		internal static bool UseDebugMessages { get; private set; } = false;

		/// <summary>
		/// Builds a new Uri on each read while no product URL has been stored, so the value is not
		/// cached.
		/// </summary>
		private static Uri WebUrl
		{
			get
			{
				if (_webUrl == null)
				{
					return new Uri(UpdaterSettings.Instance.GetUpdateServer());
				}
				return _webUrl;
			}
		}

		/// <summary>
		/// Picks the handler kind once: a UNC address or an existing directory gives
		/// NetUpdateHandler, a tcp or tcps scheme gives RemotingUpdateHandler, and anything else
		/// gives HttpUpdateHandler with a WebClient built from the settings. Connect runs before
		/// the Progress subscription.
		/// </summary>
		internal static UpdateHandler Handler
		{
			get
			{
				if (_handler == null)
				{
					Uri url = new Uri(UpdaterSettings.Instance.GetUpdateServer());
					if (url.IsUnc || Directory.Exists(UpdaterSettings.Instance.GetUpdateServer()))
					{
						_handler = new NetUpdateHandler(UpdaterSettings.Instance);
					}
					else
					{
						if (StringHelper.IsSame(url.Scheme, "tcp") || StringHelper.IsSame(url.Scheme, "tcps"))
						{
							_handler = new RemotingUpdateHandler(UpdaterSettings.Instance);
						}
						else
						{
							_handler = new HttpUpdateHandler(UpdaterSettings.Instance, CreateWebClient());
						}
					}
					_handler.Connect();
					_handler.Progress += Handler_Progress;
				}
				return _handler;
			}
		}

		internal static ProgressForm ProgressFormInstance
		{
			get
			{
				if (_progressForm == null)
				{
					_progressForm = new ProgressForm();
				}
				return _progressForm;
			}
		}
		#endregion

		#region - Private Properties -
		/// <summary>
		/// The absolute string hash of the entry assembly path gives each install location its own
		/// temp folder name.
		/// </summary>
		private static string LocationHash
		{
			get
			{
				return Math.Abs(Assembly.GetEntryAssembly().Location.GetHashCode()).ToString();
			}
		}

		/// <summary>
		/// Resolves to TEMP\.alrivel.updater.app\ followed by the software name and the location
		/// hash. The launcher and the later -remove run both start from the installed Updater.exe,
		/// so both derive the same folder.
		/// </summary>
		private static string TempUpdaterPath
		{
			get
			{
				if (_tempUpdaterPath == null)
				{
					_tempUpdaterPath = IOManager.PathCombine(Path.GetTempPath(), UpdaterTempDirName, UpdaterSettings.Instance.SoftwareName + LocationHash);
				}
				return _tempUpdaterPath;
			}
		}

		/// <summary>
		/// Resolves to TEMP\.alrivel.update\ followed by the date, hours and minutes, hundredths of
		/// a second and the software name, so runs at different times get different folders.
		/// </summary>
		private static string TempDowloadPath
		{
			get
			{
				if (_tempDowloadPath == null)
				{
					_tempDowloadPath = IOManager.PathCombine(Path.GetTempPath(), UpdateFolderNamePart, string.Format("{0:yyyyMMdd}.{0:HHmm}.{0:ff}.{1}", DateTime.Now, UpdaterSettings.Instance.SoftwareName));
				}
				return _tempDowloadPath;
			}
		}
		#endregion

		#region - Private Methods -
		/// <summary>
		/// All five settings must be non-empty. Main calls this only after the generator and
		/// settings branches, so those forms work on an unconfigured install.
		/// </summary>
		private static void CheckSettingsOrThrow()
		{
			if (string.IsNullOrEmpty(UpdaterSettings.Instance.GetUpdateServer()) || string.IsNullOrEmpty(UpdaterSettings.Instance.InstallBase) ||
				string.IsNullOrEmpty(UpdaterSettings.Instance.UpdateDefinitionLink) || string.IsNullOrEmpty(UpdaterSettings.Instance.SoftwareName) ||
				string.IsNullOrEmpty(UpdaterSettings.Instance.Version))
			{
				throw new Exception(Resources.SettingsIncomplete);
			}
		}
		#endregion

		#region - Public Methods -
		[STAThread]
		internal static int Main()
		{
			// Exit code: 0 for success or no update, 2 when -hasupdates finds an update, and -1
			// when Main catches an exception.
			int errLevel = 0;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Covers exceptions thrown on the UI thread while any Application.Run loop below is
			// pumping.
			Application.ThreadException += Application_ThreadException;

			try
			{
				// Read before any branch, so errors from every mode follow the debug and silent
				// choice.
				UseDebugMessages = _cmdLine.HasFlag(DebugCliFlag);
				Silent = _cmdLine.HasFlag(SilentCliFlag);

				if (_cmdLine.HasFlag(GeneratorCliFlag))		// generator is the first address: development
				{
					Application.Run(new GeneratorForm());
					return errLevel;
				}
				else if (_cmdLine.HasFlag(SettingsCliFlag)) // checked before the CheckSettingsOrThrow opration
				{											// for the Updater initial installation
					Application.Run(new SettingsForm());
					return errLevel;
				}

				CheckSettingsOrThrow();

				if (_cmdLine.HasFlag(InfoCliFlag))
				{
					string info = Handler.GetInfo();
					var localVersion = GetMainVersion();
					MessageBox.Show(info + Environment.NewLine + $"Current-Version: {localVersion}" , "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return errLevel;
				}

				// A run started with -waitpid but without -execute, such as the -remove run
				// started at the end of an update, waits here until the listed processes have
				// exited, so the updater copy is no longer running when its folder is deleted.
				// With -execute, the wait happens later inside the worker.
				if (!_cmdLine.HasFlag(ExecuteCliFlag) && _cmdLine.HasFlag(WaitpidCliFlag))
				{
					WaitProcesses(null);
				}

				// Silent is forced here so that only the exit code reports the result.
				if (_cmdLine.HasFlag(HasupdatesCliFlag))
				{
					Silent = true;
					if (HasUpdate())
					{
						errLevel = 2;
					}
				}
				else if (_cmdLine.HasFlag(ExecuteCliFlag)) // independent, not a temporary copy of Updater
				{
					// Relaunches itself through the runas verb with -elevated added, which keeps
					// the relaunched process from elevating again. This process's pid goes first
					// in the waitpid list, so the elevated copy also waits for this process, which
					// returns 0 straight away.
					if (OsInfo.Instance.IsVistaOrHigher && !_cmdLine.HasFlag(ElevatedCliFlag) && !UpdaterSettings.Instance.DeactivateElevation && !Debugging.IsDebuggerMode)
					{
						var parentPid = Process.GetCurrentProcess().Id.ToString();
						if (_cmdLine.HasFlagValue(WaitpidCliFlag))
						{
							parentPid += $",{_cmdLine.GetFlagValue(WaitpidCliFlag)}";
						}
						_cmdLine.SetFlagValue(WaitpidCliFlag, parentPid);
						var psi = new ProcessStartInfo { UseShellExecute = true, WorkingDirectory = Environment.CurrentDirectory, FileName = Assembly.GetEntryAssembly().Location, Verb = "runas", Arguments = $"-{ElevatedCliFlag} " + _cmdLine.ToString() };
						Process.Start(psi);
					}
					else
					{
						ExecuteUpdate();
					}
				}
				else if (_cmdLine.HasFlag(RemoveCliFlag)) // in decentralized mode Updater.exe deletes the temporary copy of its own
				{
					RemoveUpdaterDecentralized();
				}
				else // decentralized
				{
					CopyUpdaterDecentralized();
					StartUpdaterDecentralized();
				}
			}
			catch (Exception exception)
			{
				// Errors from every branch end here as -1, logged, and shown unless Silent is set.
				errLevel = -1;
				TraceLog.Exception(exception);
				if (!Silent)
				{
					MessageBox.Show(UseDebugMessages ? ExceptionHelper.BuildMessage(exception) : exception.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			return errLevel;
		}
		#endregion

		#region - Private Methods -
		/// <summary>
		/// Server credentials are registered for the update server's URI only: the default network
		/// credentials under Digest, or a decoded user (parsed into user and domain) and password
		/// under Basic. A specific proxy gets its own default or decoded credentials, and the
		/// system proxy setting uses GetSystemWebProxy.
		/// </summary>
		private static System.Net.WebClient CreateWebClient()
		{
			// Download
			System.Net.WebClient wc = new System.Net.WebClient();

			if (UpdaterSettings.Instance.Authentification == AuthentificationKind.Default)
			{
				System.Net.CredentialCache credentialCache = new System.Net.CredentialCache();
				credentialCache.Add(new System.Uri(UpdaterSettings.Instance.GetUpdateServer()), "Digest", System.Net.CredentialCache.DefaultNetworkCredentials);
				wc.Credentials = credentialCache;
			}
			else if (UpdaterSettings.Instance.Authentification == AuthentificationKind.Specific && UpdaterSettings.Instance.HasCredentials)
			{
				System.Net.CredentialCache credentialCache = new System.Net.CredentialCache();
				var cred = CredentialInfo.Parse(UpdateHandler.Decode(UpdaterSettings.Instance.CredentialUser));
				System.Net.NetworkCredential nwc = new System.Net.NetworkCredential(cred.User, UpdateHandler.Decode(UpdaterSettings.Instance.CredentialPassword), cred.Domain);
				credentialCache.Add(new System.Uri(UpdaterSettings.Instance.GetUpdateServer()), "Basic", nwc);
				wc.Credentials = credentialCache;
			}

			if (UpdaterSettings.Instance.ProxySelection == ProxySelectionKind.System) // System proxy
			{
				wc.Proxy = System.Net.WebRequest.GetSystemWebProxy();
			}
			else if (UpdaterSettings.Instance.ProxySelection == ProxySelectionKind.Script)
			{
				new NotSupportedException("Proxy with Script is currently not supported!");
			}
			else if (UpdaterSettings.Instance.ProxySelection == ProxySelectionKind.Specific) // Specific proxy
			{
				System.Net.IWebProxy wp = new System.Net.WebProxy(UpdaterSettings.Instance.ProxyHost, UpdaterSettings.Instance.ProxyPort);

				if (UpdaterSettings.Instance.ProxyAuthentification == AuthentificationKind.Default)
				{
					wp.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
				}
				else if (UpdaterSettings.Instance.ProxyAuthentification == AuthentificationKind.Specific && UpdaterSettings.Instance.HasProxyCredentials)
				{
					var cred = CredentialInfo.Parse(UpdateHandler.Decode(UpdaterSettings.Instance.ProxyUser));
					wp.Credentials = new System.Net.NetworkCredential(cred.User, UpdateHandler.Decode(UpdaterSettings.Instance.ProxyPassword), cred.Domain);
				}

				wc.Proxy = wp;
			}
			return wc;
		}

		/// <summary>
		/// Returns null when the version check is skipped or the stored version is empty, and the
		/// handler receives that null as the local version. A malformed version string makes the
		/// Version constructor throw.
		/// </summary>
		private static Version GetMainVersion()
		{
			if (!UpdaterSettings.Instance.SkipVersionCheck && UpdaterSettings.Instance.Version != string.Empty)
			{
				var localVersion = new Version(UpdaterSettings.Instance.Version);
				return localVersion;
			}
			return null;
		}


		/// <summary>
		/// Same logging and message rules as the catch block in Main, for exceptions raised inside
		/// the message loop.
		/// </summary>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			TraceLog.Exception(e.Exception);
			if (!Silent)
			{
				MessageBox.Show(UseDebugMessages ? ExceptionHelper.BuildMessage(e.Exception) : e.Exception.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The optional -maxversion value caps the version to look for; either version may be null
		/// when it is passed on.
		/// </summary>
		private static bool HasUpdate()
		{
			Version maxVersion = null;
			if (_cmdLine.HasFlagValue(MaxversionCliFlag))
			{
				maxVersion = new Version(_cmdLine.GetFlagValue(MaxversionCliFlag));
			}
			var localVersion = GetMainVersion();

			return Handler.HasUpdate(localVersion, maxVersion);
		}

		/// <summary>
		/// Does nothing if the copy is missing. Incoming appBase and installbase values are passed
		/// on as they are, and otherwise the launcher's own paths are encoded. Those flags,
		/// together with execute and waitpid, are left out of the remaining command line so that
		/// they appear only once.
		/// </summary>
		private static void StartUpdaterDecentralized()
		{
			var appBase = Thread.GetDomain().BaseDirectory;
			var installBase = Path.Combine(appBase, UpdaterSettings.Instance.InstallBase);
			var tempUpdaterFilePath = Path.Combine(TempUpdaterPath, UpdaterExeName);

			if (File.Exists(tempUpdaterFilePath))
			{
				appBase = _cmdLine.HasFlagValue(AppBaseCliFlag) ? _cmdLine.GetFlagValue(AppBaseCliFlag) : CommandLineParameter.EncodeValue(appBase);
				installBase = _cmdLine.HasFlagValue(InstallbaseCliFlag) ? _cmdLine.GetFlagValue(InstallbaseCliFlag) : CommandLineParameter.EncodeValue(installBase);

				var waitPids = Process.GetCurrentProcess().Id.ToString();
				if (_cmdLine.HasFlagValue(WaitpidCliFlag))
				{
					waitPids += $",{_cmdLine.GetFlagValue(WaitpidCliFlag)}";
				}

				var strCmdLine = _cmdLine.ToString(ExecuteCliFlag, WaitpidCliFlag, AppBaseCliFlag, InstallbaseCliFlag);
				// The current pid comes first in the waitpid list so the copy waits for this
				// launcher, which exits right after Process.Start returns.
				var args = $"-{ExecuteCliFlag} -{WaitpidCliFlag}:{waitPids} -{AppBaseCliFlag}:{appBase} -{InstallbaseCliFlag}:{installBase} {strCmdLine}";
				Process.Start(tempUpdaterFilePath, args);
			}
		}

		/// <summary>
		/// The whole base directory is copied so the copy runs from TEMP and the files in the
		/// application directory are free to be replaced.
		/// </summary>
		private static void CopyUpdaterDecentralized()
		{
			var appBase = Thread.GetDomain().BaseDirectory;
			IOManager.EnsureDirectoryExists(TempUpdaterPath);
			IOManager.CopyDirectory(appBase, TempUpdaterPath);
		}

		/// <summary>
		/// A failure here is only a warning, because the update itself has already finished.
		/// </summary>
		private static void RemoveUpdaterDecentralized()
		{
			try
			{
				IOManager.ForceDeleteDirectory(TempUpdaterPath);
			}
			catch (Exception exception)
			{
				TraceLog.IgnoreException(exception);
				if (!Silent)
				{
					MessageBox.Show(string.Format(Resources.UpdateSuccessErrorRemovingTemporaryFiles, exception.Message), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// The form is shown before RunWorkerAsync, so a Windows Forms synchronization context
		/// exists and the worker's progress and completion events run on the UI thread inside
		/// Application.Run. Application.Run returns when the completion handler calls
		/// Application.Exit, or when the user closes the form in its error state.
		/// </summary>
		private static void ExecuteUpdate()
		{
			try
			{
				IOManager.EnsureDirectoryExists(TempDowloadPath);

				ProgressFormInstance.SetTitleText(UpdaterSettings.Instance.SoftwareName);
				ProgressFormInstance.Show();

				_worker = new System.ComponentModel.BackgroundWorker();
				_worker.DoWork += Worker_DoWork;
				_worker.ProgressChanged += Worker_ProgressChanged;
				_worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
				_worker.WorkerReportsProgress = true;

				_worker.RunWorkerAsync();
				Application.Run(ProgressFormInstance);
			}
			catch (Exception exception)
			{
				TraceLog.Exception(exception);
				if (!Silent)
				{
					MessageBox.Show(UseDebugMessages ? ExceptionHelper.BuildMessage(exception) : exception.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Only non-empty text is shown; the percentage is not used here.
		/// </summary>
		private static void Worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			if (e.UserState is string)
			{
				string text = ((string)e.UserState).Trim();
				if (text.Length > 0)
				{
					ProgressFormInstance.SetProgressText(text);
				}
			}
		}

		/// <summary>
		/// Disconnect errors are ignored so they cannot hide the update result. A successful or
		/// silent run ends the message loop, while an unsilenced failure leaves the form open in
		/// its error state with WebUrl.
		/// </summary>
		private static void Worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			try
			{
				Handler.Disconnect();
			}
			catch (Exception ex)
			{
				TraceLog.IgnoreException(ex);
			}

			if (Silent || e.Error == null)
			{
				Application.Exit();
			}
			else if (e.Error != null)
			{
				TraceLog.Exception(e.Error);
				ProgressFormInstance.SetInErrorState(WebUrl);
				if (!Silent)
				{
					MessageBox.Show(UseDebugMessages ? ExceptionHelper.BuildMessage(e.Error) : e.Error.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Each listed pid is polled every 100 ms until it exits, and actionHandler is called once
		/// for each process that is still running. GetProcessById throws ArgumentException for a
		/// pid with no running process, and that case is skipped. A non-numeric pid makes int.Parse
		/// throw. The closing 500 ms pause runs after all pids have been handled.
		/// </summary>
		private static void WaitProcesses(Action<Process> actionHandler)
		{
			if (_cmdLine.HasFlag(WaitpidCliFlag))
			{
				string[] pids = _cmdLine.GetFlagValue(WaitpidCliFlag).Split(DefaultDelimiter);
				foreach (var pid in pids)
				{
					try
					{
						var waitProcess = Process.GetProcessById(int.Parse(pid));
						if (waitProcess != null && !waitProcess.HasExited)
						{
							if (actionHandler != null)
							{
								actionHandler.Invoke(waitProcess);
							}
							while (!waitProcess.HasExited) // under Mono WaitForExit returns at once for a process that is not a child
							{
								Thread.Sleep(100);
							}
						}
					}
					catch (ArgumentException aexception)
					{
						TraceLog.IgnoreException(aexception);
					}
				}
				Thread.Sleep(500);
			}
		}

		/// <summary>
		/// Runs on the worker thread, and any exception is logged and rethrown so
		/// RunWorkerCompleted receives it in e.Error. The finally block always tries to delete the
		/// download folder and to start the installed Updater.exe with -remove and this pid, which
		/// deletes the temp copy once this process has exited.
		/// </summary>
		private static void Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			PathData paths = new PathData();
			var worker = ((System.ComponentModel.BackgroundWorker)sender);

			try
			{
				// Delay
				if (_cmdLine.HasFlag(DelayCliFlag))
				{
					worker.ReportProgress(0, Resources.ProgressDelayed);
					// The delay value is in seconds; for example, -delay:5 sleeps for 5000 ms.
					Thread.Sleep(_cmdLine.GetFlagValue<int>(DelayCliFlag) * 1000);
				}

				// wait
				if (_cmdLine.HasFlag(WaitpidCliFlag))
				{
					WaitProcesses(waitProcess =>
						{
							worker.ReportProgress(0, string.Format(Resources.ProgressWaiting, waitProcess.ProcessName.Trim()));
						});
				}


				paths.AppBase = _cmdLine.GetFlagValue(AppBaseCliFlag, false, true); // working directory of updating app
				paths.InstallBase = _cmdLine.GetFlagValue(InstallbaseCliFlag, false, true);// installation/target directory of update; default updating app dir
				paths.LocalDownloadBase = TempDowloadPath;

				// Version
				Version maxVersion = null;
				if (_cmdLine.HasFlagValue(MaxversionCliFlag))
				{
					maxVersion = new Version(_cmdLine.GetFlagValue(MaxversionCliFlag));
				}
				var localVersion = GetMainVersion();

				// Check for new Version
				Version newVersion;
				// A null product means there is nothing to install, so everything down to the
				// finish report is skipped.
				var productNode = Handler.DownloadUpdateDefinition(paths, localVersion, maxVersion, out newVersion);
				if (productNode != null) // if update definition exists
				{
					if (!string.IsNullOrEmpty(productNode.WebUrl))
					{
						_webUrl = new Uri(productNode.WebUrl);
					}

					// DownloadComponents
					worker.ReportProgress(0, Resources.ProgressDownloading);
					Handler.DownloadComponents(productNode, paths);

					Handler.InterruptServices();

					// ExecuteCommands pre-update
					worker.ReportProgress(0, Resources.ProgressExecuting);
					bool failOnError;
					// If the pre-commands signal a failure, install, post-commands and settings
					// saving are skipped, but services are still restarted below.
					Handler.ExecuteCommands(productNode.PreCommands, paths, out failOnError);
					if (!failOnError)
					{
						// unzip and InstallComponents
						worker.ReportProgress(0, Resources.ProgressInstalling);
						Handler.InstallComponents(paths);

						// ExecuteCommands post-update
						worker.ReportProgress(0, Resources.ProgressExecuting);
						Handler.ExecuteCommands(productNode.PostCommands, paths, out failOnError);

						// save local Version
						if (!failOnError)
						{
							UpdaterSettings.Instance.Version = newVersion.ToString();
						}

						string configFilePath = Path.Combine(paths.AppBase, UpdaterSettings.Instance.SettingsFileName);
						UpdaterSettings.Instance.Save(configFilePath);
					}

					Handler.RestartServices();
				}

				worker.ReportProgress(100, Resources.ProgressFinished);
				if (!Silent)
				{
					Thread.Sleep(700);
				}

				// The configured program is started from the install base only if it exists there.
				if (!string.IsNullOrEmpty(UpdaterSettings.Instance.ExecutableName))
				{
					var executableFilePath = Path.Combine(paths.InstallBase, UpdaterSettings.Instance.ExecutableName);
					if (File.Exists(executableFilePath))
					{
						Process.Start(executableFilePath);
					}
				}
			}
			catch (Exception exception)
			{
				TraceLog.Exception(exception);
				throw;
			}
			finally
			{
				try
				{
					IOManager.ForceDeleteDirectory(TempDowloadPath); // Finally delete downloaded update files
				}
				catch (Exception exception)
				{
					TraceLog.IgnoreException(exception);
					if (!Silent)
					{
						MessageBox.Show(string.Format(Resources.UpdateSuccessErrorRemovingTemporaryFiles, exception.Message), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}

				var temporaryUpdaterFilePath = Path.Combine(paths.AppBase, UpdaterExeName);
				if (File.Exists(temporaryUpdaterFilePath))
				{
					Process.Start(temporaryUpdaterFilePath, $"-{WaitpidCliFlag}:{Process.GetCurrentProcess().Id} -{RemoveCliFlag}");
				}
			}
		}

		/// <summary>
		/// Maps handler progress to a percentage with integer division; for example, Value 3 and
		/// Max 8 gives 300 / 8 = 37. A Max of 0 or a result outside 0 to 100 reports 0, and
		/// reporting errors are ignored.
		/// </summary>
		private static void Handler_Progress(object sender, ProgressEventArgs e)
		{
			try
			{
				if (_worker != null)
				{
					// se the top percentage and invoke the progress handler 
					int percentage = 0;
					if (e.Max != 0)
					{
						percentage = e.Value * 100;
						percentage = percentage / e.Max;
					}

					if (percentage < 0 || percentage > 100)
					{
						percentage = 0;
					}

					_worker.ReportProgress(percentage, e.Message);
				}
			}
			catch (Exception exception)
			{
				TraceLog.IgnoreException(exception);
			}
		}
		#endregion
	}
}
