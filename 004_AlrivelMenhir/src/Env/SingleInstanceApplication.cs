/*
 * Runs an application action only in the process that first creates a named system mutex. A later
 * process with the same identifier instead restores and focuses the window of another running
 * process with the same name. The identifier defaults to the full name of
 * AssemblyHelper.PeakAssembly. Run and BringToFront are virtual, so subclasses can replace either
 * path.
 */
namespace Alrivel.Menhir.Env
{
	using Alrivel.Menhir.Base;
	using Native;
	using System;
	using System.Diagnostics;
	using System.Linq;
	using System.Threading;

	public class SingleInstanceApplication
	{
		private readonly string _applicationId;
		private readonly Action<string[]> _runAction;

		public SingleInstanceApplication(Action<string[]> runAction) : this(AssemblyHelper.PeakAssembly.FullName, runAction) { }

		public SingleInstanceApplication(string applicationId, Action<string[]> runAction)
		{
			_applicationId = applicationId ?? throw new ArgumentNullException(nameof(applicationId));
			_runAction = runAction ?? throw new ArgumentNullException("application");
		}

		public void RunOrBringToFront(string[] arguments)
		{
			var appRunning = false;
			// createdNew is true only for the process that created the mutex. The mutex stays open
			// for the whole Run call, so a second launch during that time takes the bring-to-front
			// path.
			using (new Mutex(initiallyOwned: true, name: _applicationId, createdNew: out appRunning))
			{
				if (appRunning)
				{
					Run(arguments);
				}
				else
				{
					BringToFront();
				}
			}
		}

		protected virtual void Run(string[] arguments)
		{
			_runAction(arguments);
		}

		protected virtual void BringToFront()
		{
			var current = Process.GetCurrentProcess();
			var processes = Process.GetProcessesByName(current.ProcessName);
			if (processes != null && processes.Length > 0)
			{
				// The process list is fetched again and the first process other than this one is
				// chosen; if there is none, nothing happens.
				var instance = Process.GetProcessesByName(current.ProcessName).FirstOrDefault(p => p.Id != current.Id);
				if (instance != null)
				{
					User32Wrapper.ShowWindow(instance.MainWindowHandle, Win32Enum.ShowWindowCommands.Restore);
					User32Wrapper.SetForegroundWindow(instance.MainWindowHandle);
				}
			}
		}
	}
}
