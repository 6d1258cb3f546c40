/*
 * Hosts the three TCP services inside a Windows service. The constructor sets up tracing. OnStart
 * creates and starts each service whose setting enables it, and OnStop stops the ones that exist
 * and shuts down the socket trace listener. MockStart and MockStop drive the same OnStart and
 * OnStop from a console run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;

using Alrivel.Menhir.Log;
using Alrivel.Menhir.Net;
using Alrivel.ParrotServices.Properties;
using EventLogTraceListener = Alrivel.Menhir.Log.EventLogTraceListener;

namespace Alrivel.ParrotServices
{
	public class ParrotServices : ServiceBase
	{
		#region Private Members
		/// <summary>
		/// Set by MockStart so that MockStop calls OnStop only after a mock start.
		/// </summary>
		private bool _isMock = false;
		private HelloService _helloService;
		private EchoService _echoService;
		private TimeService _timeService;
		private IContainer components;
		#endregion

		#region Public Properties
		public List<TraceLog.TraceCategory> LogEntries
		{
			get;
			set;
		}
		#endregion
		#region ctor
		public ParrotServices()
		{
			this.InitializeComponent();
			this.EnsureSocketTraceListenerStarted();
			// The setting is a comma list of TraceCategory names, trimmed and matched
			// case-insensitively, so "error, Warning" gives Error and Warning; an unknown name
			// makes Enum.Parse throw out of the constructor. An empty setting falls back to Error
			// and Warning.
			if( Settings.Default.LogEntries != string.Empty )
			{
				this.LogEntries = new List<TraceLog.TraceCategory>();
				string[] categoriesAsString = Settings.Default.LogEntries.Split( ',' );
				foreach( string categoryAsString in categoriesAsString )
				{
					this.LogEntries.Add(
						(TraceLog.TraceCategory)Enum.Parse(
							typeof( TraceLog.TraceCategory ),
							categoryAsString.Trim(),
							true ) );
				}
			}
			else
			{
				this.LogEntries = new List<TraceLog.TraceCategory>( new TraceLog.TraceCategory[] {
					TraceLog.TraceCategory.Error,
					TraceLog.TraceCategory.Warning } );
			}
			if( this.LogEntries.Count > 0 )
			{
				// Sends the chosen categories to the service's event log.
				Trace.Listeners.Add( new EventLogTraceListener( this.EventLog, this.LogEntries.ToArray() ) );
			}
		}
		#endregion
		#region Internal Methods
		internal void MockStart( string[] args )
		{
			_isMock = true;
			this.OnStart( args );
		}

		internal void MockStop()
		{
			if( _isMock )
			{
				this.OnStop();
			}
		}
		#endregion
		#region Private and Helper Methods
		private void EnsureSocketTraceListenerStarted()
		{
			// Called from both the constructor and OnStart; this check keeps the second call from
			// starting the listener twice, and a DebugTracePort of 0 or less leaves it off.
			if( SocketTraceListener.Running )
			{
				return;
			}

			if( Settings.Default.DebugTracePort > 0 )
			{
				SocketTraceListener.Start( Settings.Default.DebugTracePort );
			}
		}
		#endregion
		#region Events
		protected override void OnStart( string[] args )
		{
			try
			{
				this.EnsureSocketTraceListenerStarted();

				// Each Start spawns its own thread and returns; if one throws, control jumps to
				// the catch below and the services after it in this order are not started.
				bool serviceStarted = false;
				if( Settings.Default.HelloServiceEnabled )
				{
					_helloService = new HelloService();
					_helloService.Start();
					serviceStarted = true;
				}
				if( Settings.Default.TimeServiceEnabled )
				{
					_timeService = new TimeService();
					_timeService.Start();
					serviceStarted = true;
				}
				if( Settings.Default.EchoServiceEnabled )
				{
					_echoService = new EchoService();
					_echoService.Start();
					serviceStarted = true;
				}

				if( !serviceStarted )
				{
					TraceLog.Warning( "Alrivel:Services:OnStart", "No service has been enabled. Check your configuration." );
				}
			}
			catch( Exception ex )
			{
				TraceLog.Exception( "Alrivel:Services:OnStart", ex );
			}
		}

		protected override void OnStop()
		{
			try
			{
				if( _helloService != null )
				{
					_helloService.Stop();
				}
				if( _echoService != null)
				{
					_echoService.Stop();
				}
				if( _timeService != null )
				{
					_timeService.Stop();
				}
				// Sleep a while, so all the pending receives or sends
				// can be processed.
				Thread.Sleep( 500 );
			}
			catch( Exception ex )
			{
				TraceLog.Exception( "Alrivel:Services:OnStop", ex );
			}
			finally
			{
				// Runs even when stopping a service throws.
				SocketTraceListener.Stop();
			}
		}
		#endregion
		#region Initialize
		private void InitializeComponent()
		{
			this.ServiceName = "AlrivelParrotServices";
		}
		#endregion

		#region Dispose Methods
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
