/*
 * Enumerations choosing how authentication and proxy settings are selected in UpdaterSettings.
 */
namespace Alrivel.Updater
{
    public enum AuthentificationKind
    {
        None,
        Default,
        Specific
    }
    public enum ProxySelectionKind
    {
        None,
        System,
        Script,
        Specific,
    }
}
