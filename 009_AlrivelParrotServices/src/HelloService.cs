/*
 * Runs a greeting server. A worker thread listens on HelloServicePort, sends every connecting
 * client the configured message as ASCII, and closes the connection without reading anything.
 * Starting and stopping come from SingleService through the shared ServiceParams. After each
 * connection, HackProtector counts the answer and may pause the listener.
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
	internal class HelloService : SingleService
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
				port = Settings.Default.HelloServicePort;
				// Encoded once for all clients; ASCII encoding replaces any character it cannot
				// encode with '?'.
				byte[] reply = Encoding.ASCII.GetBytes( Settings.Default.HelloServiceMessage );
				
				serviceParams.Protector = new HackProtector();
				serviceParams.Listener = new TcpListener( IPAddress.Any, port );
				serviceParams.Listener.Start();
				TraceLog.Information( "Alrivel:HelloService: Started listener on port {0}", port );
				while( !serviceParams.Aborting )
				{
					// AcceptSocket blocks until a client connects; when SingleService.Stop stops
					// the listener, the wait ends with a SocketException that the outer catch logs
					// and ignores.
					acceptedSocket = serviceParams.Listener.AcceptSocket();
					try
					{
						acceptedSocket.Send( reply );
						TraceLog.Information( "Alrivel:HelloService: Sent data '{0}' to '{1}'",
							Settings.Default.HelloServiceMessage,
							acceptedSocket.RemoteEndPoint );
						acceptedSocket.Close();
					}
					catch( SocketException exclient )
					{
						// One client's socket error ends only its connection; the listener goes on.
						TraceLog.IgnoreException( "Alrivel:HelloService: Client connection failed", exclient );
						acceptedSocket.Close();
					}

					// Runs after every accepted connection, failed or not; past the limit, Suspend
					// blocks this thread for HackProtectionSuspendTime seconds with the listener
					// stopped.
					serviceParams.Protector.Poll();
					if ( serviceParams.Protector.MustSuspend )
					{
						serviceParams.Protector.Suspend( serviceParams.Listener, "HelloService" );
					}
				}
			}
			catch( ThreadInterruptedException exinter )
			{
				TraceLog.IgnoreException( "Alrivel:HelloService: Received ThreadInterruptedException", exinter );
			}
			catch( ThreadAbortException exabort )
			{
				TraceLog.IgnoreException( "Alrivel:HelloService: Received ThreadAbortException", exabort );
			}
			catch( SocketException exsock )
			{
				TraceLog.IgnoreException( "Alrivel:HelloService", exsock );
			}
			catch( Exception ex )
			{
				TraceLog.Exception( "Alrivel:HelloService", ex );
			}
			finally
			{
				// Closes whatever the loop left open: the listener, and the socket only when an
				// exception escaped before it was closed and it is still connected.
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
						"Alrivel:HelloService: Finally Exception occured", exfinlocal );
				}

				TraceLog.Information( "Alrivel:HelloService: Stopped listener on port {0}", port );
			}
		}
		#endregion
	}
}
