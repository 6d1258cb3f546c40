/*
 * Picks a remoting transport from a server URI's scheme and returns a cached connection object
 * shared by the whole process. "tcp" URIs get a registered .NET remoting TCP channel, and "tcps"
 * URIs get a TcpExecutionClient. Both are held in static fields, so repeated Open calls reuse the
 * first instance and ignore later arguments. Close drops both caches, so the next Open builds new
 * ones.
 */
using System;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Net;

namespace Alrivel.Updater
{
	public class UpdateRemotingChannel
	{
		#region Private Fields ******************************************************

		private static IChannel _channel = null;
		/// <summary>
		/// Built once, with the host, port, compression and security settings of the first caller.
		/// </summary>
		private static TcpExecutionClient _tcpClient = null;

		#endregion

		#region - Public Methods -
		public static bool IsDotNetRemoting(Uri serverUrl)
		{
			return StringHelper.IsSame(serverUrl.Scheme, "tcp");
		}

		public static bool IsAlrivelRemoting(Uri serverUrl)
		{
			return StringHelper.IsSame(serverUrl.Scheme, "tcps");
		}

		public static object Open(Uri serverUrl, bool useCompression, bool secureCommunication)
		{
			Assertor.CheckArgumentNull("serverUrl", serverUrl);

			if (IsDotNetRemoting(serverUrl))
			{
				return OpenDotNetRemoting(serverUrl, secureCommunication);
			}
			else if (IsAlrivelRemoting(serverUrl))
			{
				return OpenAlrivelRemoting(serverUrl, useCompression, secureCommunication);
			}
			throw new Exception("Protocol must be defined as 'tcp' or 'tcps'.");
		}

		public static TcpExecutionClient OpenAlrivelRemoting(Uri serverUrl, bool useCompression, bool secureCommunication)
		{
			// Later calls get the existing client even if serverUrl or the flags differ.
			if (_tcpClient == null)
			{
				var ipAddress = IPAdressHelper.ParseOrEval(serverUrl.Host);
				_tcpClient = new TcpExecutionClient(ipAddress, serverUrl.Port, useCompression, secureCommunication);
			}

			return _tcpClient;
		}

		public static IChannel OpenDotNetRemoting(Uri serverUrl, bool secureCommunication = false)
		{
			if (_channel == null & secureCommunication)
			{
				var provider = new BinaryClientFormatterSinkProvider();
				var serverProvider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Low };

				var properties = new System.Collections.Hashtable();
				// Remoting rejects registering a second channel under a name already in use, so
				// this fixed name allows one registered instance at a time.
				properties["name"] = "ClientChannel";
				properties["secure"] = secureCommunication;

				_channel = new TcpChannel(properties, provider, serverProvider);

				// Register the channel
				ChannelServices.RegisterChannel(_channel, false);
			}

			return _channel;
		}

		public static void Close()
		{
			// Unregistering before clearing the reference frees the channel name for a later
			// registration.
			if (_channel != null)
			{
				ChannelServices.UnregisterChannel(_channel);
			}
			_channel = null;

			if (_tcpClient != null)
			{
				_tcpClient = null;
			}
		}
		#endregion
	}
}
