/*
 * Read-only contract for updater configuration, implemented by UpdaterSettings, whose
 * GetUpdateServer picks the user-level server before the application one.
 */
namespace Alrivel.Updater
{
    public interface IUpdateSettings
    {
        string Version { get; }
        bool SecureCommunicationEnabled { get; }
        bool CommunicationCompressionEnabled { get; }
        string SoftwareName { get; }
        string Platform { get; }
        string UpdateDefinitionLink { get; }
        bool SkipVersionCheck { get; }
        bool SkipLicenseCheck { get; }
        bool SkipLockCheck { get; }
        string InterruptedServices { get; }
        bool UseImpersonation { get; }

        /// <summary>
        /// In UpdaterSettings this is true only when both user name and password are non-empty.
        /// </summary>
        bool HasCredentials { get; }
        string CredentialUser { get; }
        string CredentialPassword { get; }
        string GetUpdateServer();
    }
}
