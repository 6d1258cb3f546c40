using System;
using System.IO;
using System.Linq;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Net;

namespace Alrivel.Updater
{
    /// <summary>
    /// Handler used for all .net remoting communications with updateserver.
    /// </summary>
    public class RemotingUpdateHandler : UpdateHandler
    {
        IRemotingUpdateServer _server;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemotingUpdateHandler"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <exception cref="System.InvalidOperationException">Update Server unknown</exception>
        public RemotingUpdateHandler(IUpdateSettings settings)
            : base(settings)
        {
        }

        #region implementation of UpdateHandler

        /// <summary>
        /// Connects to Update Server.
        /// </summary>
        public override void Connect()
        {
            base.Connect();

            // GetUpdateServer must return an absolute URI, otherwise the Uri constructor throws.
            Uri uri = new Uri(_settings.GetUpdateServer());

            //Open remoting channel
            object channel = UpdateRemotingChannel.Open(uri, _settings.CommunicationCompressionEnabled, _settings.SecureCommunicationEnabled);

            if (UpdateRemotingChannel.IsAlrivelRemoting(uri))
            {
                // The channel name is the URI path without leading or trailing slashes and dots,
                // e.g. "/UpdateServer/" gives "UpdateServer".
                _server = new RemotingUpdateServerProxy((TcpExecutionClient)channel, uri.AbsolutePath.Trim(new[] { '/', '.' }));
            }
            else
            {
                _server = (IRemotingUpdateServer)Activator.GetObject(
                    typeof(IRemotingUpdateServer), _settings.GetUpdateServer());
            }

            // This round trip makes Connect fail at once when the server is unreachable, not on
            // the first download.
            _server.TestConnection();
        }

        /// <summary>
        /// Disconnects from Update Server.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                // Failures while disconnecting are only traced, so Disconnect never throws.
                base.Disconnect();
                UpdateRemotingChannel.Close();
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        /// <summary>
        /// Gets the update definition address.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="definitionFile">The definition file.</param>
        /// <returns>definition address</returns>
        public override string GetUpdateDefinitionAddress(string server, string definitionFile)
        {
            // The remoting server resolves definition files itself, so the server part is not
            // prefixed here.
            return definitionFile;
        }

        /// <summary>
        /// Downloads a file from the update server and persists the download at the given target location.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        protected override void DownloadFile(string source, string target)
        {
            //Remove target file on disk
            IOManager.ForceDeleteFile(target);

            //Is it a .net remoting file request or a ftp direct file request?
            source = GetRelativeSource(source);

            // The file is fetched in chunks; position is the byte offset of the next chunk, so it
            // has to grow by exactly what was written.
            using (FileStream fs = File.Create(target))
            {
                bool ready = false;
                long position = 0;

                while (!ready)
                {
                    //Call webservice's downloadfile method   

                    RemotingDataResponse response = _server.DownloadFile(source, position);

                    // The chunk that arrives with Finished set is still written before the loop
                    // ends.
                    ready = response.Finished;
                    fs.Write(response.Data, 0, response.Data.Length);

                    position += response.Data.Length;
                }
            }
        }

        /// <summary>
        /// Downloads a string from the update server. If .net remoting is used the source string needs to be the same as the part of the server settings.
        /// </summary>
        /// <param name="source">The source string.</param>
        /// <returns></returns>
        protected override string DownloadString(string source)
        {
            source = GetRelativeSource(source);

            return _server.DownloadString(source);
        }

        /// <summary>
        /// Gets the root location of product update targets.
        /// </summary>
        /// <param name="product">The product structure definitation.</param>
        /// <returns></returns>
        protected override string GetRootLocation(UpdateDefinition.ProductNode product)
        {
            return _server.GetRootLocation(product.Name);
        }

        private string GetRelativeSource(string source)
        {
            // Replacing the server address with "." turns an absolute source into a path relative
            // to the server root; a source without that address passes unchanged.
            return source.Replace(_settings.GetUpdateServer(), ".");
        }

        #endregion
    }
}
