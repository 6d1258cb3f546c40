/*
 * Runs a time server. A worker thread listens on TimeServicePort, sends each connecting client the
 * current local time with its offset, formatted by TimeServicePattern and encoded as ASCII, and
 * then closes the connection. Starting, stopping and throttling follow the same path as in the
 * other SingleService workers, through ServiceParams and HackProtector.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Alrivel.Menhir.Log;
using Alrivel.ParrotServices.Properties;

namespace Alrivel.ParrotServices
{
	internal class TimeService : SingleService
	{
		#region Protected Properties
		protected override ParameterizedThreadStart ThreadWorkerMethod
		{
			get
			{
				return new ParameterizedThreadStart( ThreadWorker );
			}
		}
		#endregion
		#region Private Methods
		private static void ThreadWorker( object state )
		{
			ServiceParams serviceParams = (ServiceParams)state;
			Socket acceptedSocket = null;
			int port = 0;

			try
			{
				port = Settings.Default.TimeServicePort;
				string timeFormatPattern = Settings.Default.TimeServicePattern;
				
				serviceParams.Protector = new HackProtector();
				serviceParams.Listener = new TcpListener( IPAddress.Any, port );
				serviceParams.Listener.Start();
				TraceLog.Information( "Alrivel:TimeService: Started listener on port {0}", port );
				while( !serviceParams.Aborting )
				{
					acceptedSocket = serviceParams.Listener.AcceptSocket();
					// Formatted anew for each connection; with the default pattern "r",
					// DateTimeOffset produces the RFC 1123 form in UTC, ending in GMT. These lines
					// sit outside the inner try, so an invalid pattern sends a FormatException to
					// the outer catch, which logs it and ends the worker; the finally then closes
					// the just-accepted socket if it is still connected.
					string sendString = DateTimeOffset.Now.ToString( timeFormatPattern );
					byte[] reply = Encoding.ASCII.GetBytes( sendString );
					try
					{
						acceptedSocket.Send( reply );
						TraceLog.Information( "Alrivel:TimeService: Sent data '{0}' to '{1}'",
							sendString,
							acceptedSocket.RemoteEndPoint );
						acceptedSocket.Close();
					}
					catch( SocketException exclient )
					{
						// One client's socket error ends only its connection; the listener goes on.
						TraceLog.IgnoreException( "Alrivel:TimeService: Client connection failed", exclient );
						acceptedSocket.Close();
					}

					// Counts every accepted connection, failed or not; past the limit, Suspend
					// blocks this thread with the listener stopped.
					serviceParams.Protector.Poll();
					if ( serviceParams.Protector.MustSuspend )
					{
						serviceParams.Protector.Suspend( serviceParams.Listener, "TimeService" );
					}
				}
			}
			catch( ThreadInterruptedException exinter )
			{
				TraceLog.IgnoreException( "Alrivel:TimeService: Received ThreadInterruptedException", exinter );
			}
			catch( ThreadAbortException exabort )
			{
				TraceLog.IgnoreException( "Alrivel:TimeService: Received ThreadAbortException", exabort );
			}
			catch( SocketException exsock )
			{
				// Stopping the listener from SingleService.Stop ends the blocked AcceptSocket with
				// this exception, so it is logged as ignored.
				TraceLog.IgnoreException( "Alrivel:TimeService", exsock );
			}
			catch( Exception ex )
			{
				TraceLog.Exception( "Alrivel:TimeService", ex );
			}
			finally
			{
				try
				{
					if( serviceParams.Listener != null )
					{
						serviceParams.Listener.Stop();
					}
					if( ( acceptedSocket != null ) && acceptedSocket.Connected )
					{
						acceptedSocket.Close();
					}
				}
				catch ( Exception exfinlocal )
				{
					TraceLog.IgnoreException(
						"Alrivel:TimeService: Finally Exception occured", exfinlocal );
				}

				TraceLog.Information( "Alrivel:TimeService: Stopped listener on port {0}", port );
			}
		}
		#endregion
	}
}
