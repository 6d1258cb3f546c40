using System.IO;
using Alrivel.Menhir.IO;

namespace Alrivel.Updater
{
    /// <summary>
    /// Directories for Updates and Backups
    /// </summary>
    public class PathData
    {
        private string _appBase { get; set; }
        private string _installBase { get; set; }
        private string _localDownloadBase { get; set; }

        /// <summary>
        /// Directory of running App. 
        /// </summary>
        public string AppBase
        {
            get
            {
                return _appBase;
            }
            set
            {
                // The setter resolves relative paths against the current working directory, so a
                // relative value means a different folder depending on where the process started;
                // a null or invalid value throws here.
                _appBase = IOManager.NormalizeFolderPath(System.IO.Path.GetFullPath(value));
            }
        }
        /// <summary>
        /// Directory where Product is installed.
        /// </summary>
        public string InstallBase
        {
            get
            {
                return _installBase;
            }
            set
            {
                // Same normalization as AppBase, so the base paths can be compared and combined
                // the same way.
                _installBase = IOManager.NormalizeFolderPath(System.IO.Path.GetFullPath(value));
            }
        }
        /// <summary>
        /// Directory where Update will be downloaded. 
        /// </summary>
        public string LocalDownloadBase
        {
            get
            {
                return _localDownloadBase;
            }
            set
            {
                // Resolved to a full path when assigned, not when used.
                _localDownloadBase = IOManager.NormalizeFolderPath(System.IO.Path.GetFullPath(value));
            }
        }
    }

}
