/*
 * Runs an echo server. A worker thread listens on EchoServicePort, handles one client at a time,
 * writes back the bytes the client sends, and then closes the connection. SingleService starts the
 * worker with a ServiceParams object that its own Stop also uses: Stop sets Aborting and stops the
 * listener. After every connection, HackProtector counts the answer and, once the count passes its
 * limit, pauses the listener.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Alrivel.Menhir.Log;
using Alrivel.ParrotServices.Properties;

namespace Alrivel.ParrotServices
{
	internal class EchoService : SingleService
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
				port = Settings.Default.EchoServicePort;
				
				serviceParams.Protector = new HackProtector();
				serviceParams.Listener = new TcpListener( IPAddress.Any, port );
				serviceParams.Listener.Start();
				TraceLog.Information( "Alrivel:EchoService: Started listener on port {0}", port );
				while( !serviceParams.Aborting )
				{
					acceptedSocket = serviceParams.Listener.AcceptSocket();
					try
					{
						// If a client sends nothing, Receive throws a SocketException after 30 s;
						// the inner catch closes that socket and the loop accepts the next client.
						acceptedSocket.ReceiveTimeout = 30000;
						int maxBytes = Settings.Default.EchoServiceMaxBytes;
						byte[] received = new byte[1024];
						int receivedBytes;
						// Echoes in chunks of at most 1024 bytes while more data is already
						// buffered and budget remains; with the default budget of 1024, a first
						// read of 1024 bytes leaves maxBytes at 0 and ends the loop.
						do
						{
							receivedBytes = acceptedSocket.Receive( received );
							TraceLog.Information( "Alrivel:EchoService: Received {0} byte(s) from '{1}'",
								receivedBytes,
								acceptedSocket.RemoteEndPoint );
							maxBytes -= receivedBytes;
							acceptedSocket.Send( received, 0, receivedBytes, SocketFlags.None );
							TraceLog.Information( "Alrivel:EchoService: Sent {0} byte(s) back to '{1}'",
								receivedBytes,
								acceptedSocket.RemoteEndPoint );
						}
						while( acceptedSocket.Available > 0 && maxBytes > 0 );

						acceptedSocket.Close();
					}
					catch( SocketException exclient )
					{
						// One client's socket error ends only its connection; the listener goes on.
						TraceLog.IgnoreException( "Alrivel:EchoService: Client connection failed", exclient );
						acceptedSocket.Close();
					}

					// Counts every accepted connection, failed or not; Suspend blocks this thread
					// until the pause ends.
					serviceParams.Protector.Poll();
					if ( serviceParams.Protector.MustSuspend )
					{
						serviceParams.Protector.Suspend( serviceParams.Listener, "EchoService" );
					}
				}
			}
			catch( ThreadInterruptedException exinter )
			{
				TraceLog.IgnoreException( "Alrivel:EchoService: Received ThreadInterruptedException", exinter );
			}
			catch( ThreadAbortException exabort )
			{
				TraceLog.IgnoreException( "Alrivel:EchoService: Received ThreadAbortException", exabort );
			}
			catch( SocketException exsock )
			{
				// Stopping the listener makes the blocked AcceptSocket throw a SocketException, so
				// this is the usual way out when the service is stopped.
				TraceLog.IgnoreException( "Alrivel:EchoService", exsock );
			}
			catch( Exception ex )
			{
				TraceLog.Exception( "Alrivel:EchoService", ex );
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
						"Alrivel:EchoService: Finally Exception occured", exfinlocal );
				}

				TraceLog.Information( "Alrivel:EchoService: Stopped listener on port {0}", port );
			}
		}
		#endregion
	}
}
