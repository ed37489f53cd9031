/*
 * Logs the user out only when someone is logged in, and throws if the engine still has any project
 * open.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Licensing;

namespace ZenlaNia.Citavi.Shell
{
    public static class AccountShell
    {
        public static async Task LogoutAsync()
        {
            if (!CitaviAccount.IsLoggedIn) return;
            if (Program.Engine.Projects.Any()) throw new NotAllProjectsClosedException();
            await CitaviAccount.LogoutAsync();
        }
    }
}
