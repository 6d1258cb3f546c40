using System;
using System.IO;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.IO;
using static Alrivel.Menhir.Native.Win32Enum;
using System.Security.Principal;
using Alrivel.Menhir.Env;
using Alrivel.Menhir.Native;

namespace Alrivel.Updater
{
    /// <summary>
    /// Handler used for all .net dapi communications with updateserver.
    /// </summary>
    public class NetUpdateHandler : UpdateHandler
    {
        private string _rootLocation;
        private IntPtr? _impersonationToken;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetUpdateHandler"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <exception cref="System.InvalidOperationException">Update Server unknown</exception>
        public NetUpdateHandler(IUpdateSettings settings)
            : base(settings)
        {
            // Every product shares this one root, because GetRootLocation ignores the product.
            _rootLocation = IOManager.NormalizeFolderPath(settings.GetUpdateServer(), IOManager.PathType.Drive);
        }

        private bool UseImpersonation
        {
            // Reading ImpersonationToken here can log on and throw when credentials are set but
            // invalid, even when UseImpersonation is off in the settings.
            get { return _settings.UseImpersonation && _settings.HasCredentials && ImpersonationToken != IntPtr.Zero; }
        }

        private IntPtr ImpersonationToken
        {
            get
            {
                if (!_impersonationToken.HasValue)
                {
                    // Zero is stored before logging on, so without credentials the token stays
                    // Zero and no logon is attempted again.
                    _impersonationToken = IntPtr.Zero;

                    if (_settings.HasCredentials)
                    {
                        CredentialInfo credentialInfo = CredentialInfo.Parse(Decode(_settings.CredentialUser));
                        string password = Decode(_settings.CredentialPassword);
                        IntPtr token = IntPtr.Zero;

                        if (!Advapi32Wrapper.LogonUser(credentialInfo.User, credentialInfo.Domain, password, LogonType.Interactive, LogonProvider.Default, ref token))
                        {
                            // The token is not cached on failure, so the next access tries to log
                            // on again.
                            throw new Exception(string.Format("Impersionation with User '{0}' for Doamin '{1}' failed!", credentialInfo.User, credentialInfo.Domain));
                        }

                        // The token is cached for the lifetime of the handler, so there is at most
                        // one successful logon per instance.
                        _impersonationToken = token;
                    }

                }

                return _impersonationToken.Value;
            }
        }

        /// <summary>
        /// Downloads a file from the update server and persists the download at the given target location.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        protected override void DownloadFile(string source, string target)
        {
            source = IOManager.NormalizeFilePath(source, IOManager.PathType.Drive);
            target = IOManager.NormalizeFilePath(target, IOManager.PathType.Drive);

            if (UseImpersonation)
            {
                byte[] fileContent = null;

                // Only the read from the share runs as the other account; the local write runs as
                // the current user, who may not be able to reach the share.
                ExecuteCommand(() => { fileContent = File.ReadAllBytes(source); });

                File.WriteAllBytes(target, fileContent);
            }
            else
                File.Copy(source, target, true);
        }

        /// <summary>
        /// Downloads a string from the update server. If dapi is used the source string needs to be the same as the part of the server settings.
        /// </summary>
        /// <param name="source">The source string.</param>
        /// <returns></returns>
        protected override string DownloadString(string source)
        {
            source = IOManager.NormalizeFilePath(source, IOManager.PathType.Drive);

            string fileContent = null;

            // Text is read with File.ReadAllText, which detects a byte order mark and otherwise
            // assumes UTF-8.
            ExecuteCommand(() => { fileContent = File.ReadAllText(source); });

            return fileContent;
        }

        /// <summary>
        /// Gets the root location of product update targets.
        /// </summary>
        /// <param name="product">The product structure definitation.</param>
        /// <returns></returns>
        protected override string GetRootLocation(UpdateDefinition.ProductNode product)
        {
            return _rootLocation;
        }

        private void ExecuteCommand(Action action)
        {
            if (UseImpersonation)
            {
                using (WindowsImpersonationContext context = WindowsIdentity.Impersonate(ImpersonationToken))
                {
                    action.Invoke();

                    // Undo restores the original identity; if action throws, Undo is skipped here
                    // and only the disposal of the context reverts it.
                    context.Undo();
                }
            }
            else
            {
                action.Invoke();
            }
        }
    }
}
