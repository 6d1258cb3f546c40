/*
 * Finds this product's entry in an update definition downloaded from the configured server,
 * decides whether a newer version applies, and can require a license check first. It downloads
 * changed files into a local download folder and copies that tree into the install folder. It also
 * runs the command lists a definition carries: message boxes, programs, scripts, service state
 * changes and waits for processes. Subclasses supply the transport through DownloadFile and
 * DownloadString, and every step reports through the Progress event. A typical run downloads the
 * definition, calls DownloadComponents and only then InstallComponents, since the copy reads what
 * the download step wrote.
 */
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Env;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Security;
using Alrivel.Menhir.Service;
using Alrivel.Updater.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using static Alrivel.Menhir.Base.UpdateDefinition;

namespace Alrivel.Updater
{
    public abstract class UpdateHandler
    {
        /// <summary>
        /// Settings read on every call: the server, the definition link, platform, license and
        /// lock-check switches, and the service list.
        /// </summary>
        protected IUpdateSettings _settings;

        /// <summary>
        /// Maps a service sequence group name to whether a command in that group was sent; it lives
        /// as long as the handler, so groups carry over between command lists.
        /// </summary>
        private Dictionary<string, bool> _serviceSequenceGroups = new Dictionary<string, bool>();

        public event EventHandler<ProgressEventArgs> Progress;

        protected UpdateHandler(IUpdateSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Empty hook that subclasses can override to open a session for their transport.
        /// </summary>
        public virtual void Connect()
        { }

        public virtual void Disconnect()
        { }

        protected void OnProgress(ProgressEventArgs args)
        {
            Progress?.Invoke(this, args);
        }
        /// <summary>
        /// Base folder or URL that file paths from the definition are joined to; subclasses may
        /// override it to point somewhere else.
        /// </summary>
        protected virtual string GetRootLocation(UpdateDefinition.ProductNode product)
        {
            return product.List.RootUrl;
        }

        /// <summary>
        /// Copies the whole download tree over the install folder, so it must run after
        /// DownloadComponents has filled LocalDownloadBase.
        /// </summary>
        public void InstallComponents(PathData pathData)
        {
            IOManager.CopyDirectory(pathData.LocalDownloadBase, pathData.InstallBase);
        }

        protected abstract void DownloadFile(string source, string target);
        protected abstract string DownloadString(string source);

        /// <summary>
        /// Reverses Encode: Base64 text back to a UTF-8 string, with null or empty input giving an
        /// empty string.
        /// </summary>
        public static string Decode(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }

            byte[] bytes = Convert.FromBase64String(data);
            return Encoding.UTF8.GetString(bytes);
        }
        /// <summary>
        /// UTF-8 bytes as Base64; for example "abc" becomes "YWJj", and null or empty gives an
        /// empty string.
        /// </summary>
        public static string Encode(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
        }
        public static string CreateFileHash(string filepath)
        {
            return IOManager.CreateFileHash(filepath);
        }

        /// <summary>
        /// Chooses the platform in order of precedence: the configured Platform name, then the
        /// platform reported by AssemblyHelper, then the machine's architecture.
        /// </summary>
        private ProductNode FindProductNode(UpdateDefinition definition)
        {
            ProductNode productNode = null;
            if (!string.IsNullOrEmpty(_settings.Platform))
            {
                // Enum.Parse ignores case here but throws if the name matches no PlatformKind.
                productNode = definition.FindProduct(_settings.SoftwareName, (PlatformKind)Enum.Parse(typeof(PlatformKind), _settings.Platform, true));
            }
            else if (AssemblyHelper.GetAlrivelPlatform().HasValue)
            {
                productNode = definition.FindProduct(_settings.SoftwareName, AssemblyHelper.GetAlrivelPlatform().Value);
            }
            else
            {
                productNode = definition.FindProduct(_settings.SoftwareName, Alrivel.Menhir.Env.Computer.OperationSystem.Architecture);
            }
            return productNode;
        }
        /// <summary>
        /// Parses the downloaded text as XML straight into the definition object; download or parse
        /// errors reach the caller.
        /// </summary>
        private UpdateDefinition DownloadUpdateDefinition(string source)
        {
            using (StringReader sr = new StringReader(this.DownloadString(source)))
            using (XmlReader xr = XmlReader.Create(sr))
            {
                return UpdateDefinition.Deserialize(xr);
            }
        }
        private LocklistDefinition DownloadLocklistDefinition(string source)
        {
            using (StringReader sr = new StringReader(this.DownloadString(source)))
            using (XmlReader xr = XmlReader.Create(sr))
            {
                return LocklistDefinition.Deserialize(xr);
            }
        }
        /// <summary>
        /// Returns the product node to install, or null when no update applies. With a null
        /// currentVersion no version check is done, updateVersion stays null and the product is
        /// always returned.
        /// </summary>
        public UpdateDefinition.ProductNode DownloadUpdateDefinition(PathData pathData, Version currentVersion, Version maxVersion, out Version updateVersion)
        {
            updateVersion = null;
            bool hasUpdate = true;

            OnProgress(new ProgressEventArgs(Resources.GettingUpdateDefinition, 0, 0, 0));
            var source = GetUpdateDefinitionAddress(_settings.GetUpdateServer(), _settings.UpdateDefinitionLink);
            var definition = DownloadUpdateDefinition(source);
            var product = FindProductNode(definition);
            if (product == null)
            {
                // A missing entry for this product and platform is an error here, while HasUpdate
                // only answers false.
                throw new Exception(Resources.UpdateDefinitionNotFound);
            }
            if (currentVersion != null)
            {
                updateVersion = product.Version;
                if (maxVersion != null)
                {
                    // The new version must be newer than the current one and no higher than the
                    // cap. Example: current 1.2, product 1.3, max 1.3 gives true; with max 1.2 it
                    // gives false.
                    hasUpdate = currentVersion < updateVersion && maxVersion >= updateVersion;
                }
                else
                {
                    hasUpdate = currentVersion < updateVersion;
                }
            }
            if (!hasUpdate)
            {
                return null;
            }
            // Only products marked Light licensing need the license and lock-list check before
            // they are handed back.
            if (product.Licensing == UpdateDefinition.ProductNode.LicensingKind.Light)
            {
                AllowUpdateOrThrow(pathData);
            }
            return product;
        }
        /// <summary>
        /// Throws unless the license in the install folder allows updates and the server's lock
        /// list does not name it; SkipLicenseCheck skips every check, and SkipLockCheck skips only
        /// the lock list.
        /// </summary>
        public void AllowUpdateOrThrow(PathData pathData)
        {
            if (_settings.SkipLicenseCheck)
            {
                return;
            }
            var licenseManager = new AlrivelLicenseManager();
            var license = licenseManager.Validate(new[] { pathData.InstallBase });
            if (license == null)
            {
                throw new Exception(string.Format(Resources.LicenseMissingFormat, pathData.InstallBase));
            }
            // The license object is disposed as soon as its features and the lock list have been
            // checked.
            using (license)
            {
                // A license without a feature list counts as lacking the update feature.
                if (license.Features == null || !license.Features.Contains("alrivel.update"))
                {
                    throw new Exception(Resources.UpdateLicenseFeatureNotFound);
                }
                if (!_settings.SkipLockCheck)
                {
                    string locklistDefinitionSource = GetLocklistDefinitionAddress(_settings.GetUpdateServer());
                    LocklistDefinition locklistDefinition = DownloadLocklistDefinition(locklistDefinitionSource);
                    if (locklistDefinition != null)
                    {
                        // Any lock-list entry that matches this license blocks the update, and its
                        // reason goes into the exception message.
                        var entryNode = locklistDefinition.Find(license);
                        if (entryNode != null)
                        {
                            throw new Exception(string.Format(Resources.UpdateLocklistReasionFound, entryNode.Reason));
                        }
                    }
                }
            }
            GC.Collect();
        }

        public virtual string GetUpdateDefinitionAddress(string server, string definitionFile)
        {
            return IOManager.PathCombine(server, definitionFile);
        }
        /// <summary>
        /// The lock list is always a file named locklist.xml at the root of the update server.
        /// </summary>
        public virtual string GetLocklistDefinitionAddress(string server)
        {
            return IOManager.PathCombine(server, "locklist.xml");
        }
        /// <summary>
        /// Downloads each file of the product's list that is missing or out of date locally into
        /// LocalDownloadBase, keeping the relative paths, and unpacks files marked for extraction.
        /// </summary>
        public virtual void DownloadComponents(UpdateDefinition.ProductNode product, PathData pathData)
        {
            var progress = new ProgressEventArgs(Resources.ProgressDownloading, 0, product.List.Files.Count, 0);
            OnProgress(progress);
            for (int i = 0; i < product.List.Files.Count; i++)
            {
                var curFile = product.List.Files[i];
                // Trailing slashes and spaces are trimmed so the URL can be used as a relative
                // file path.
                string source2LocalFile = curFile.Url.TrimEnd(new[] { '/', ' ' });
                // Rejects any entry whose combined path resolves outside the download folder, such
                // as one containing "..".
                if (!IsInsideFolder(pathData.LocalDownloadBase, IOManager.PathCombine(pathData.LocalDownloadBase, source2LocalFile)))
                {
                    throw new Exception("File path is outside of the download folder: " + source2LocalFile);
                }

                OnProgress(new ProgressEventArgs("Download file " + source2LocalFile, 0, product.List.Files.Count, i));

                // The install folder and relative path are joined by plain string concatenation
                // here, not PathCombine.
                var localFile = new FileInfo(pathData.InstallBase + source2LocalFile);
                if (localFile.Exists)
                {
                    // Only the first check the definition provides is used: hash, then date, then
                    // size, then file version. If the local file passes it, the download is
                    // skipped; if no check is given, the file is always downloaded.
                    if (curFile.ShaHash != null)
                    {
                        if (CreateFileHash(localFile.FullName) == curFile.ShaHash)
                        {
                            continue;
                        }
                    }
                    else if (curFile.DateTime != null)
                    {
                        if (localFile.LastWriteTime >= curFile.DateTime.Value)
                        {
                            continue;
                        }
                    }
                    else if (curFile.Size != null)
                    {
                        if (localFile.Length == curFile.Size)
                        {
                            continue;
                        }
                    }
                    else if (curFile.Version != null)
                    {
                        var fvi = FileVersionInfo.GetVersionInfo(localFile.FullName);
                        if (fvi.FileVersion != null)
                        {
                            // The Version constructor accepts the file version only if it has the
                            // form of two to four dot-separated numbers.
                            var localVersion = new Version(fvi.FileVersion);
                            if (localVersion >= curFile.Version)
                            {
                                continue;
                            }
                        }
                    }
                }

                string localDownloadFile = IOManager.PathCombine(pathData.LocalDownloadBase, source2LocalFile);
                string sourceDownloadFile = IOManager.PathCombine(GetRootLocation(product), source2LocalFile);
                
                // This counter rises only for files actually downloaded, while the per-file
                // message above uses the loop index.
                progress.Value++;
                progress.Message = string.Format(Resources.Downloading, source2LocalFile);
                OnProgress(progress);

                // The target directory is created first, since relative paths can name subfolders
                // that do not exist yet.
                IOManager.EnsureDirectoryExists(Path.GetDirectoryName(localDownloadFile));
                this.DownloadFile(sourceDownloadFile, localDownloadFile);

                if (curFile.Extract.HasValue)
                {
                    if (curFile.Extract.Value)
                    {
                        // The archive is unpacked beside itself and then deleted, so only its
                        // contents reach InstallComponents.
                        DotNetZipArchiveFile.ExtractAll(localDownloadFile, Path.GetDirectoryName(localDownloadFile));
                        File.Delete(localDownloadFile);
                    }
                }
            }
        }
        /// <summary>
        /// Same version rule as DownloadUpdateDefinition, but it needs a current version, does no
        /// license check and returns false when the product is missing.
        /// </summary>
        public bool HasUpdate(Version currentVersion, Version maxVersion)
        {
            string source = GetUpdateDefinitionAddress(_settings.GetUpdateServer(), _settings.UpdateDefinitionLink);
            var definition = DownloadUpdateDefinition(source);
            var product = FindProductNode(definition);
            if (product == null)
            {
                return false;
            }
            if (maxVersion != null)
            {
                return currentVersion < product.Version && maxVersion >= product.Version;
            }
            else
            {
                return currentVersion < product.Version;
            }
        }
        /// <summary>
        /// Two-line summary for display: the definition address, then either the product version or
        /// a note that no entry matched.
        /// </summary>
        public string GetInfo()
        {
            var builder = new StringBuilder();

            var source = GetUpdateDefinitionAddress(_settings.GetUpdateServer(), _settings.UpdateDefinitionLink);
            builder.AppendLine("Server: " + source);

            var definition = DownloadUpdateDefinition(source);
            var product = FindProductNode(definition);
            if (product != null)
            {
                builder.Append(string.Format("Product-Version: {0}", product.Version));
            }
            else
            {
                builder.Append("Product not found in update definition");
            }
            return builder.ToString();
        }

        public void InterruptServices()
        {
            // The service names come from one setting split on UpdaterSettings.DefaultDelimiter;
            // the same list is stopped here and started again by RestartServices.
            var interruptedServiceList = _settings.InterruptedServices?.Split(UpdaterSettings.DefaultDelimiter);
            // A null, empty or blank setting means no services are touched and no progress is
            // reported.
            if (!string.IsNullOrWhiteSpace(_settings.InterruptedServices))
            {
                var progress = new ProgressEventArgs(string.Format(Resources.InterruptingServices, string.Join(", ", interruptedServiceList)), 0, interruptedServiceList.Length, 0);
                OnProgress(progress);
                ServiceHelper.TryStop(interruptedServiceList);
            }
        }

        public void RestartServices()
        {
            var interruptedServiceList = _settings.InterruptedServices?.Split(UpdaterSettings.DefaultDelimiter);
            if (!string.IsNullOrWhiteSpace(_settings.InterruptedServices))
            {
                var progress = new ProgressEventArgs(string.Format(Resources.RestartingServices, string.Join(", ", interruptedServiceList)), 0, interruptedServiceList.Length, 0);
                OnProgress(progress);
                ServiceHelper.TryStart(interruptedServiceList);
            }
        }

        /// <summary>
        /// Runs the commands in order, and for each failure in interactive mode asks whether to
        /// retry that command or cancel the rest. Cancel is set when the user cancels or a wait
        /// command is aborted.
        /// </summary>
        public virtual void ExecuteCommands(UpdateDefinition.CommandsNode commands, PathData pathData, out bool cancel)
        {
            cancel = false;
            var progress = new ProgressEventArgs(Resources.ProgressExecuting, 0, commands.Commands.Count, 0);
            OnProgress(progress);
            foreach (var cur in commands.Commands)
            {
                bool retry;
                do
                {
                    retry = false;
                    try
                    {
                        // In silent mode a message command is not shown, but it still counts as
                        // done in the progress below.
                        if (cur is UpdateDefinition.ShowMessageNode && (!Program.Silent))
                        {
                            ExecuteShowMessageBoxCommand(cur);
                        }
                        else if (cur is UpdateDefinition.ExecuteNode)
                        {
                            ExecuteNodeCommand(pathData, cur);
                        }
                        else if (cur is UpdateDefinition.ExecuteScriptNode)
                        {
                            ExecuteScriptCommand(pathData, cur);
                        }
                        else if (cur is UpdateDefinition.SetServiceStateNode)
                        {
                            ExecuteServiceCommand(cur);
                        }
                        else if (cur is UpdateDefinition.WaitProcessNode)
                        {
                            ExecuteWaitCommand(out cancel, cur);
                            // An aborted wait stops the whole list at once and skips the progress
                            // update for that command.
                            if (cancel)
                            {
                                return;
                            }
                        }
                        progress.Value++;
                        OnProgress(progress);
                    }
                    catch (Exception ex)
                    {
                        // With no one to ask, silent mode passes the error up to the caller
                        // instead of offering a retry.
                        if (Program.Silent)
                        {
                            throw;
                        }
                        TraceLog.Exception(ex);
                        if (MessageBox.Show("Error: " + ex.Message, Resources.Error, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Retry)
                        {
                            retry = true;
                        }
                        else
                        {
                            cancel = true;
                            return;
                        }
                    }
                }
                while (retry);
            }
        }

        /// <summary>
        /// Repeats while the process condition in the node still holds: state Stopped with no
        /// matching process, or state Running with one. Abort sets cancel, Ignore leaves the loop,
        /// and Retry checks again.
        /// </summary>
        private static void ExecuteWaitCommand(out bool cancel, UpdateDefinition.CommandBaseNode commandNode)
        {
            cancel = false;
            var node = (UpdateDefinition.WaitProcessNode)commandNode;
            var proc = FindProcess(node.Name);
            while ((node.State == UpdateDefinition.ProcessStateKind.Stopped && proc == null) || (node.State == UpdateDefinition.ProcessStateKind.Running && proc != null))
            {
                // Cancel is neither Abort nor Ignore, so in silent mode the loop keeps polling
                // every half second until the condition clears.
                var result = DialogResult.Cancel;
                if (!Program.Silent)
                {
                    result = MessageBox.Show(node.Message, "Message", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
                }
                else
                {
                    // Nobody can answer, so the process is looked for again after a pause.
                    Thread.Sleep(500);
                }
                if (result == DialogResult.Abort)
                {
                    cancel = true;
                    return;
                }
                else if (result == DialogResult.Ignore)
                {
                    break;
                }
                proc = FindProcess(node.Name);
            }
        }

        /// <summary>
        /// Brings a service to the state the node asks for, waiting up to WaitTimeOut seconds when
        /// one is given. A service that cannot be found is skipped without error.
        /// </summary>
        private void ExecuteServiceCommand(UpdateDefinition.CommandBaseNode commandNode)
        {
            var node = (UpdateDefinition.SetServiceStateNode)commandNode;
            var sc = FindService(node.Name);
            if (sc == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(node.SequenceGroup))
            {
                // A group whose recorded value is false is skipped. This method records a group
                // only after it sent a command, and always stores true.
                if (_serviceSequenceGroups.ContainsKey(node.SequenceGroup))
                {
                    if (_serviceSequenceGroups[node.SequenceGroup] == false)
                    {
                        return;
                    }
                }
            }
            TimeSpan waitTimeSpan = TimeSpan.Zero;
            // A missing, zero or negative timeout means no wait after the command.
            if (node.WaitTimeOut != null && node.WaitTimeOut > 0)
            {
                waitTimeSpan = TimeSpan.FromSeconds(node.WaitTimeOut.Value);
            }

            bool execute = false;
            if (node.State == UpdateDefinition.ServiceStateKind.Running && sc.Status != ServiceControllerStatus.Running)
            {
                try
                {
                    // When a start is already pending, only the wait is done, so no second start
                    // is sent.
                    if (sc.Status != ServiceControllerStatus.StartPending)
                    {
                        sc.Start();
                        execute = true;
                    }
                    if (waitTimeSpan != TimeSpan.Zero)
                    {
                        sc.WaitForStatus(ServiceControllerStatus.Running, waitTimeSpan);
                    }
                }
                catch (InvalidOperationException x)
                {
                    // InvalidOperationException from starting or waiting is only logged, so the
                    // remaining commands still run.
                    TraceLog.IgnoreException(x);
                }
            }
            else if (node.State == UpdateDefinition.ServiceStateKind.Stopped)
            {
                if (sc.CanStop && sc.Status != ServiceControllerStatus.Stopped)
                {
                    if (sc.Status != ServiceControllerStatus.StopPending)
                    {
                        sc.Stop();
                        execute = true;
                    }
                    if (waitTimeSpan != TimeSpan.Zero)
                    {
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, waitTimeSpan);
                        // The extra half-second after the service reports Stopped comes before the
                        // next command runs.
                        Thread.Sleep(500);
                    }
                }
            }
            else if (node.State == UpdateDefinition.ServiceStateKind.Paused)
            {
                if (sc.CanPauseAndContinue)
                {
                    if (sc.Status != ServiceControllerStatus.Paused)
                    {
                        sc.Pause();
                        execute = true;
                    }
                    if (waitTimeSpan != TimeSpan.Zero)
                    {
                        sc.WaitForStatus(ServiceControllerStatus.Paused, waitTimeSpan);
                    }
                }
            }
            else if (node.State == UpdateDefinition.ServiceStateKind.Continued)
            {
                if (sc.CanPauseAndContinue)
                {
                    // Continue is sent unless a continue is already pending, then the wait is for
                    // Running, the state a resumed service reports.
                    if (sc.Status != ServiceControllerStatus.ContinuePending)
                    {
                        sc.Continue();
                        execute = true;
                    }
                    if (waitTimeSpan != TimeSpan.Zero)
                    {
                        sc.WaitForStatus(ServiceControllerStatus.Running, waitTimeSpan);
                    }
                }
            }
            if (execute && !string.IsNullOrEmpty(node.SequenceGroup))
            {
                _serviceSequenceGroups[node.SequenceGroup] = execute;
            }
            // Reached after every state branch, so the controller found by FindService is closed
            // once the node is handled.
            sc.Close();
        }

        /// <summary>
        /// Writes the node's script text into the download folder, with the {AppBase},
        /// {InstallBase} and {LocalDownloadBase} placeholders filled in, then starts it.
        /// </summary>
        private void ExecuteScriptCommand(PathData pathData, UpdateDefinition.CommandBaseNode commandNode)
        {
            var node = (UpdateDefinition.ExecuteScriptNode)commandNode;
            string localScript = IOManager.PathCombine(pathData.LocalDownloadBase, node.Name);
            // The script name is checked the same way as downloaded files, so it cannot write
            // outside LocalDownloadBase.
            if (!IsInsideFolder(pathData.LocalDownloadBase, localScript))
            {
                throw new Exception("Script path is outside of the download folder: " + node.Name);
            }

            var data = node.Data;
            data = data.Replace("{AppBase}", pathData.AppBase);
            data = data.Replace("{InstallBase}", pathData.InstallBase);
            data = data.Replace("{LocalDownloadBase}", pathData.LocalDownloadBase);

            File.WriteAllText(localScript, data);
            // Hidden scripts start directly with no window; visible ones go through the shell.
            var procStart = new ProcessStartInfo(localScript)
            {
                UseShellExecute = !node.Hidden,
                CreateNoWindow = node.Hidden
            };
            Process proc = Process.Start(procStart);
            if (node.Wait)
            {
                proc.WaitForExit();
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Starts a program from the install folder with the same placeholders filled in its
        /// arguments, and waits for it to exit if the node asks.
        /// </summary>
        private void ExecuteNodeCommand(PathData pathData, UpdateDefinition.CommandBaseNode commandNode)
        {
            var node = (UpdateDefinition.ExecuteNode)commandNode;
            string localApp = IOManager.PathCombine(pathData.InstallBase, node.File);

            string args = string.Empty;
            if (node.Arguments != null)
            {
                args = node.Arguments.Replace("{AppBase}", pathData.AppBase);
                args = args.Replace("{InstallBase}", pathData.InstallBase);
                args = args.Replace("{LocalDownloadBase}", pathData.LocalDownloadBase);
            }
            var proc = Process.Start(localApp, args);
            if (node.Wait)
            {
                proc.WaitForExit();
                Thread.Sleep(500);
            }
        }

        private void ExecuteShowMessageBoxCommand(UpdateDefinition.CommandBaseNode commandNode)
        {
            var node = (UpdateDefinition.ShowMessageNode)commandNode;
            MessageBoxIcon icon = MessageBoxIcon.Information;
            // The icon name is parsed by name into MessageBoxIcon, ignoring case, and None falls
            // back to Information.
            if (node.Icon != ShowMessageNode.IconKind.None)
            {
                icon = (MessageBoxIcon)Enum.Parse(typeof(MessageBoxIcon), node.Icon.ToString(), true);
            }
            MessageBox.Show(node.Text, "Message", MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// True when the full path of the second argument lies under the base folder, where an
        /// empty base means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // The trailing separator keeps sibling folders out. With base "C:\dl", the path
            // "C:\dl2\a" does not start with "C:\dl\" and is rejected, and "C:\dl\..\x" becomes
            // "C:\x" and is rejected too.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Service names are compared ignoring case, and the first match is returned.
        /// </summary>
        private static ServiceController FindService(string serviceName)
        {
            foreach (var sc in ServiceController.GetServices())
            {
                if (sc.ServiceName.ToLower() == serviceName.ToLower())
                {
                    return sc;
                }
            }
            return null;
        }

        /// <summary>
        /// ProcessName has no extension, so the node may name "app" or "app.exe" and both match,
        /// ignoring case.
        /// </summary>
        private static Process FindProcess(string processName)
        {
            foreach (var proc in Process.GetProcesses())
            {
                string temp;
                try
                {
                    temp = proc.ProcessName.ToLower();
                }
                catch (InvalidOperationException)
                {
                    // The process ended after it was listed (Mono reads the name only now).
                    continue;
                }
                string temp1 = temp + ".exe";
                if (temp == processName.ToLower() || temp1 == processName.ToLower())
                {
                    return proc;
                }
            }
            return null;
        }
    }
}
