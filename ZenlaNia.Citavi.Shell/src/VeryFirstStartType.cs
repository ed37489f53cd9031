/*
 * Very first start kinds: account allowed or not, migration complete, skip welcome.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum VeryFirstStartType
    {
        AccountAllowed,
        AccountAllowedButNotAvailable,
        AccountNotAllowed,
        MigrationComplete,
        SkipWelcomeScreen
    }
}
