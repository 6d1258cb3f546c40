using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrivel.Updater
{
    /// <summary>
    /// The model of the SettingsForm: each property reads and writes UpdaterSettings.Instance,
    /// which Save and Close persists. The credentials are kept Base64 encoded in the settings
    /// (UpdateHandler.Encode/Decode) and shown plain here.
    /// </summary>
    public class ProgressController
    {
        private static UpdaterSettings Settings
        {
            get { return UpdaterSettings.Instance; }
        }

        public IList<AuthentificationKind> AuthentificationDataSource
        {
            get { return Enum.GetValues(typeof(AuthentificationKind)).Cast<AuthentificationKind>().ToList(); }
        }

        public IList<AuthentificationKind> ProxyAuthentificationDataSource
        {
            get { return AuthentificationDataSource; }
        }

        public IList<ProxySelectionKind> ProxySelectionDataSource
        {
            get { return Enum.GetValues(typeof(ProxySelectionKind)).Cast<ProxySelectionKind>().ToList(); }
        }

        public string Version
        {
            get { return Settings.Version; }
            set { Settings.Version = value; }
        }

        public string SoftwareName
        {
            get { return Settings.SoftwareName; }
            set { Settings.SoftwareName = value; }
        }

        public string Platform
        {
            get { return Settings.Platform; }
            set { Settings.Platform = value; }
        }

        public string UpdateServer
        {
            get { return Settings.UpdateServer; }
            set { Settings.UpdateServer = value; }
        }

        public string UserUpdateServer
        {
            get { return Settings.UserUpdateServer; }
            set { Settings.UserUpdateServer = value; }
        }

        public bool SecureCommunicationEnabled
        {
            get { return Settings.SecureCommunicationEnabled; }
            set { Settings.SecureCommunicationEnabled = value; }
        }

        public string UpdateDefinitionLink
        {
            get { return Settings.UpdateDefinitionLink; }
            set { Settings.UpdateDefinitionLink = value; }
        }

        public string InstallBase
        {
            get { return Settings.InstallBase; }
            set { Settings.InstallBase = value; }
        }

        public string ExecutableName
        {
            get { return Settings.ExecutableName; }
            set { Settings.ExecutableName = value; }
        }

        public string InterruptedServices
        {
            get { return Settings.InterruptedServices; }
            set { Settings.InterruptedServices = value; }
        }

        public bool DeactivateElevation
        {
            get { return Settings.DeactivateElevation; }
            set { Settings.DeactivateElevation = value; }
        }

        public bool SuppressUserUpdateServer
        {
            get { return Settings.SuppressUserUpdateServer; }
            set { Settings.SuppressUserUpdateServer = value; }
        }

        public AuthentificationKind Authentification
        {
            get { return Settings.Authentification; }
            set { Settings.Authentification = value; }
        }

        public string CredentialUser
        {
            get { return UpdateHandler.Decode(Settings.CredentialUser); }
            set { Settings.CredentialUser = UpdateHandler.Encode(value); }
        }

        public string CredentialPassword
        {
            get { return UpdateHandler.Decode(Settings.CredentialPassword); }
            set { Settings.CredentialPassword = UpdateHandler.Encode(value); }
        }

        public bool UseImpersonation
        {
            get { return Settings.UseImpersonation; }
            set { Settings.UseImpersonation = value; }
        }

        public ProxySelectionKind ProxySelection
        {
            get { return Settings.ProxySelection; }
            set { Settings.ProxySelection = value; }
        }

        public string ProxyHost
        {
            get { return Settings.ProxyHost; }
            set { Settings.ProxyHost = value; }
        }

        /// <summary>
        /// Decimal for the NumericUpDown it is bound to.
        /// </summary>
        public decimal ProxyPort
        {
            get { return Settings.ProxyPort; }
            set { Settings.ProxyPort = (int)value; }
        }

        public string ProxyScript
        {
            get { return Settings.ProxyScript; }
            set { Settings.ProxyScript = value; }
        }

        public AuthentificationKind ProxyAuthentification
        {
            get { return Settings.ProxyAuthentification; }
            set { Settings.ProxyAuthentification = value; }
        }

        public string ProxyUser
        {
            get { return UpdateHandler.Decode(Settings.ProxyUser); }
            set { Settings.ProxyUser = UpdateHandler.Encode(value); }
        }

        public string ProxyPassword
        {
            get { return UpdateHandler.Decode(Settings.ProxyPassword); }
            set { Settings.ProxyPassword = UpdateHandler.Encode(value); }
        }
    }
}
