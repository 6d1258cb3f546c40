using System;
using System.Diagnostics;
using System.ServiceProcess;

using Alrivel.Menhir.Log;
using Alrivel.Menhir.Utils;

namespace Alrivel.ParrotServices
{
	public static class Program
	{
		#region Private Members
		private static CommandLineParameter CmdLine = new CommandLineParameter();
		#endregion
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		internal static void Main( string[] args )
		{
			ParrotServices parrotServices = null;
			// The flags come from Main's own arguments: under mono-service the process command line
			// also holds mono-service's options (-l:, -d:, -n:, -m:) and the assembly path.
			Program.CmdLine = new CommandLineParameter( args );
			try
			{
				// Without parameters the process is taken to be started by the service control
				// manager; Run blocks until the service stops.
				if( Program.CmdLine.Count == 0 )
				{
					// Start as service
					ServiceBase.Run( new ParrotServices() );
				}
				else
				{
					bool commandParsed = false;
					ConsoleConfigurator.Initialize();
					ConsoleConfigurator.WriteHeader();
					Trace.Listeners.Add( new ColoredConsoleTraceListener() );

					// "mock" runs the normal start code in a console until Enter is pressed.
					if( Program.CmdLine.HasFlag( "mock" ) )
					{
						commandParsed = true;
						parrotServices = new ParrotServices();
						parrotServices.MockStart( args );

						// Wait a while
						System.Threading.Thread.Sleep( 1000 );

						Console.WriteLine();
						Console.WriteLine( "-> Press enter to exit... <-" );
						Console.WriteLine();
						Console.ReadLine();
					}

					if( !commandParsed )
					{
						throw new Exception( "No command line parameter recognized." );
					}
				}
			}
			catch( Exception ex )
			{
				// Failures in either mode go to the Windows event log under this source.
				EventLog.WriteEntry( "Alrivel:ParrotServices", ex.ToString(), EventLogEntryType.Error );
			}

			// Only set in mock mode, so this never runs after a service-mode run.
			if( parrotServices != null )
			{
				parrotServices.MockStop();
			}
		}
	}
}
