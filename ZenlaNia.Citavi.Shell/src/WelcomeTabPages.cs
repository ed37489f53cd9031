/*
 * Welcome flow tab pages, numbered Welcome (0) through CEIP (8) in declaration order.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum WelcomeTabPages
    {
        Welcome,
        Account,
        SkipAccountLogin,
        CreateAccount,
        NoInternetConnectifity,
        ConvertProjects,
        ConvertProjectsSelection,
        MigrationComplete,
        CEIP,
    }
}
