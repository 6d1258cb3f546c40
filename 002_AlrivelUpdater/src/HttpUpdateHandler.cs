using System.Net;
using System.Text;
using System.Windows.Forms;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.IO;

namespace Alrivel.Updater
{
    /// <summary>
    /// Handler used for all http communications with updateserver.
    /// </summary>
    public class HttpUpdateHandler : UpdateHandler
    {
        private WebClient _client;

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpUpdateHandler"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public HttpUpdateHandler(IUpdateSettings settings)
            : this(settings, (WebClient)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpUpdateHandler"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="client">The client.</param>
        public HttpUpdateHandler(IUpdateSettings settings, WebClient client)
            : base(settings)
        {
            _client = client;

            if (_client == null)
                _client = new WebClient();
        }

        /// <summary>
        /// Gets the locklist definition address.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <returns>definition address</returns>
        public override string GetLocklistDefinitionAddress(string server)
        {
            // The HTTP server gives out the lock definition through a script query, not as a file
            // path.
            return IOManager.PathCombine(server, "go.php?request=lockdef");
        }

        /// <summary>
        /// Downloads a file from the update server and persists the download at the given target location.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        protected override void DownloadFile(string source, string target)
        {
            // URLs use forward slashes, so the path is normalized with Linux separators.
            source = IOManager.NormalizeFilePath(source, IOManager.PathType.Web);

            _client.DownloadFile(source, target);

            // DownloadFile is synchronous, so normally this loop does not run; it only pumps the
            // message loop while some other request on the same client is still busy.
            while (_client.IsBusy)
                Application.DoEvents();
        }

        /// <summary>
        /// Downloads a string from the update server. 
        /// </summary>
        /// <param name="source">The source string.</param>
        /// <returns></returns>
        protected override string DownloadString(string source)
        {
            // Without an explicit encoding, WebClient decodes with its default encoding, not
            // UTF-8.
            _client.Encoding = Encoding.UTF8;
            return _client.DownloadString(source);
        }
    }
}
