/*
 * Contract yielding a display name from an identity value or a UserPrincipal.
 */
using System.DirectoryServices.AccountManagement;

namespace ZenlaNia;

public interface IUserPrincipalService
{
    string GetPrincipalDisplayName(string identityValue, string domainName = default, PrincipalContext ctx = default);
    string GetPrincipalDisplayName(UserPrincipal principal);
}
