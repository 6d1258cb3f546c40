/*
 * Implements the remoting update server contract over a TCP execution client. Each public method
 * forwards to Call, which sends the channel name, the calling method's name and typed parameter
 * definitions, and returns the typed result. The constructor requires a non-null client and a
 * non-empty channel name.
 */
using System;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Net;
using System.Runtime.CompilerServices;

namespace Alrivel.Updater
{
    public class RemotingUpdateServerProxy : IRemotingUpdateServer
    {
        private readonly TcpExecutionClient _tcpClient;
        private readonly string _channelName;

        public RemotingUpdateServerProxy(TcpExecutionClient tcpClient, string channelName)
        {
            Assertor.CheckArgumentNull("tcpClient", tcpClient);
            Assertor.CheckArgumentEmpty("channelName", channelName);

            _tcpClient = tcpClient;
            _channelName = channelName;
        }

        #region Update Server

        /// <summary>
        /// The compiler fills memberName with the calling method's name, so renaming a public
        /// method here changes the operation name sent over the channel.
        /// </summary>
        private T Call<T>(ParameterDefinition[] parameters, [CallerMemberName] string memberName = "")
        {
            return _tcpClient.Call<T>(_channelName, memberName, parameters);
        }

        public RemotingDataResponse DownloadFile(string source, long position)
        {
            // Each ParameterDefinition pairs an argument value with its declared type, in argument
            // order.
            return Call<RemotingDataResponse>(
                new[] { new ParameterDefinition(source, typeof(string)), new ParameterDefinition(position, typeof(long)) });
        }

        /// <summary>
        /// The overload with out parameters always throws NotImplementedException.
        /// </summary>
        [Obsolete("Not implemented -> backwords compatibility of IRemotingUpdateServer")]
        public byte[] DownloadFile(string source, long position, out short percentage, out bool finished)
        {
            throw new NotImplementedException("Not supporting out parameter");
        }

        public string DownloadString(string source)
        {
            return Call<string>(new[] { new ParameterDefinition(source, typeof(string)) });
        }

        public string GetRootLocation(string name)
        {
            return Call<string>(new[] { new ParameterDefinition(name, typeof(string)) });
        }

        public bool TestConnection()
        {
            return Call<bool>(null);
        }

        #endregion
    }
}
