/*
 * Maps a ServiceControllerStatus to the library's ServiceStateKind. Running and StartPending
 * become Started, Stopped and StopPending become Stopped, Paused and PausePending become Paused,
 * and ContinuePending becomes Continue.
 */
using System;


namespace Alrivel.Menhir.Base
{
	public static class UpdateDefinitionExtensions
	{
		public static Alrivel.Menhir.Env.ServiceStateKind TranslateServiceState(System.ServiceProcess.ServiceControllerStatus state)
        {
			if(state == System.ServiceProcess.ServiceControllerStatus.Running 
				|| state == System.ServiceProcess.ServiceControllerStatus.StartPending )
			{
				return Alrivel.Menhir.Env.ServiceStateKind.Started;
			}
			else if(state == System.ServiceProcess.ServiceControllerStatus.Stopped
					|| state == System.ServiceProcess.ServiceControllerStatus.StopPending)
			{
				return Alrivel.Menhir.Env.ServiceStateKind.Stopped;
			}
			else if(state == System.ServiceProcess.ServiceControllerStatus.Paused 
					|| state == System.ServiceProcess.ServiceControllerStatus.PausePending)
			{
				return Alrivel.Menhir.Env.ServiceStateKind.Paused;
			}
			else if(state == System.ServiceProcess.ServiceControllerStatus.ContinuePending 
					|| state == System.ServiceProcess.ServiceControllerStatus.StartPending)
			{
				return Alrivel.Menhir.Env.ServiceStateKind.Continue;
			}
			else
				throw new Exception(String.Format("ServiceControllerStatus '{0}' can not be translated to ServiceStateKind",state.ToString()));
		}
	}
}
