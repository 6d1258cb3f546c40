/*
 * Holds the updater's configuration as one lazily loaded shared instance built on XmlSettingsBase,
 * with each stored property marked application-scoped or user-scoped and some given defaults
 * through System.Configuration attributes. Instance creates the object and calls Load on first
 * access, so later reads reuse the same object. Computed members combine settings: HasCredentials
 * and HasProxyCredentials need both name and password, and GetUpdateServer lets a user-scoped
 * server override the application one unless that is suppressed.
 */
using Alrivel.Menhir.Config;
using System;
using System.Configuration;

namespace Alrivel.Updater
{
    public class UpdaterSettings : XmlSettingsBase, IUpdateSettings
    {
        public const char DefaultDelimiter = ',';

        /// <summary>
        /// Cached shared instance, null until Instance is first read.
        /// </summary>
        private static UpdaterSettings _instance;

        public static UpdaterSettings Instance
        {
            get
            {
                // Only the first read creates and loads the object, and later reads return the
                // cached instance without loading again.
                if (_instance == null)
                {
                    _instance = new UpdaterSettings();
                    _instance.Load();
                }
                return _instance;
            }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool SkipVersionCheck { get; set; }

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool SkipLicenseCheck { get; set; }

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool SkipLockCheck { get; set; }

        [ApplicationScopedSetting]
        [DefaultSettingValue("0.0.0.0")]
        public string Version { get; set; }

        [ApplicationScopedSetting]
        public string SoftwareName { get; set; }

        [ApplicationScopedSetting]
        public string ExecutableName { get; set; }

        [ApplicationScopedSetting]
        public string Platform { get; set; }

        [ApplicationScopedSetting]
        [CdataSetting]
        public string UpdateServer { get; set; }

        /// <summary>
        /// User-scoped counterpart of UpdateServer, which GetUpdateServer prefers when it is
        /// non-empty and not suppressed.
        /// </summary>
        [UserScopedSetting]
        [CdataSetting]
        public string UserUpdateServer { get; set; }

        [ApplicationScopedSetting]
        [DefaultSettingValue("false")]
        public bool SecureCommunicationEnabled { get; set; }

        [ApplicationScopedSetting]
        [DefaultSettingValue("false")]
        public bool CommunicationCompressionEnabled { get; set; }

        [ApplicationScopedSetting]
        [CdataSetting]
        public string UpdateDefinitionLink { get; set; }

        [ApplicationScopedSetting]
        public string InstallBase { get; set; }

        [ApplicationScopedSetting]
        public string InterruptedServices { get; set; }

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool DeactivateElevation { get; set; }

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseImpersonation { get; set; }

        /// <summary>
        /// When true, GetUpdateServer ignores UserUpdateServer and returns UpdateServer.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool SuppressUserUpdateServer { get; set; }

        [ApplicationScopedSetting]
        public AuthentificationKind Authentification { get; set; }
        /// <summary>
        /// True only when CredentialUser and CredentialPassword are both non-null and non-empty, so
        /// a missing or empty value for either one gives false.
        /// </summary>
        public bool HasCredentials
        {
            get
            {
                return (!string.IsNullOrEmpty(CredentialUser) && !string.IsNullOrEmpty(CredentialPassword));
            }
        }

        [ApplicationScopedSetting]
        public string CredentialUser { get; set; }

        [ApplicationScopedSetting]
        public string CredentialPassword { get; set; }

        [ApplicationScopedSetting]
        public ProxySelectionKind ProxySelection { get; set; }

        [ApplicationScopedSetting]
        public string ProxyHost { get; set; }

        [ApplicationScopedSetting]
        public int ProxyPort { get; set; }

        [ApplicationScopedSetting]
        public string ProxyScript { get; set; }

        [ApplicationScopedSetting]
        public AuthentificationKind ProxyAuthentification { get; set; }

        [ApplicationScopedSetting]
        public string ProxyUser { get; set; }

        [ApplicationScopedSetting]
        public string ProxyPassword { get; set; }

        /// <summary>
        /// Same rule as HasCredentials, applied to the proxy user and password.
        /// </summary>
        public bool HasProxyCredentials
        {
            get
            {
                return (!string.IsNullOrEmpty(ProxyUser) && !string.IsNullOrEmpty(ProxyPassword));
            }
        }
        /// <summary>
        /// The user-level value wins unless it is suppressed or empty. For example,
        /// UserUpdateServer a, UpdateServer b and SuppressUserUpdateServer false give a, while
        /// suppression true or an empty UserUpdateServer gives b. UpdateServer is returned as it
        /// is, even if null or empty.
        /// </summary>
        public string GetUpdateServer()
        {
            if (!SuppressUserUpdateServer && !string.IsNullOrEmpty(UserUpdateServer))
            {
                return UserUpdateServer;
            }
            return UpdateServer;
        }
    }
}
