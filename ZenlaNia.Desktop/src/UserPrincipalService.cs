/*
 * Looks up an enabled Active Directory user by identity and derives a display name from it,
 * preferring DisplayName, then UserPrincipalName, then SamAccountName. The lookup uses the
 * caller's principal context if one is given; otherwise it creates a domain context and disposes
 * it itself. When a COM error occurs and no domain name was given, it resolves the domain and
 * retries once with that name. Misses and failures are traced to telemetry and yield null.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenlaNia;

public class UserPrincipalService : IUserPrincipalService
{
    private UserPrincipal FindByIdentity(string identityValue, string domainName = default, PrincipalContext ctx = default)
    {
        // disposeCtx marks contexts created inside this method, so the finally block disposes only
        // those and never a context the caller passed in.
        var disposeCtx = false;
        try
        {
            UserPrincipal user;
            if (!String.IsNullOrEmpty(domainName))
            {
                if (ctx == null)
                {
                    ctx = new PrincipalContext(ContextType.Domain, null, domainName);
                    disposeCtx = true;
                }
                // With a domain name, the identity is matched only as IdentityType.Name; without
                // one, the untyped FindByIdentity overload matches it against any identity type.
                user = UserPrincipal.FindByIdentity(ctx, IdentityType.Name, identityValue);
            }
            else
            {
                if (ctx == null)
                {
                    ctx = new PrincipalContext(ContextType.Domain);
                    disposeCtx = true;
                }
                user = UserPrincipal.FindByIdentity(ctx, identityValue);
            }

            if (user == null)
            {
                return default;
            }

            // Enabled is nullable, so a null value is treated like a disabled account and returns
            // null.
            if (user.Enabled != true)
            {
                Telemetry.TrackTrace($"UserPrincipal is disabled: {identityValue}", SeverityLevel.Information);
                return default;
            }

            return user;
        }
        catch (COMException cex)
        {
            Telemetry.TrackTrace($"{cex.Message}", SeverityLevel.Error);

            // Only the no-domain case retries. The retry passes the resolved name, so a second COM
            // error falls through to the trace at the end instead of recursing again.
            if (String.IsNullOrEmpty(domainName))
            {
                Telemetry.TrackTrace($"Try FindByADIdentity with DomainName", SeverityLevel.Information);
                try
                {
                    var domain = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain));
                    if (string.IsNullOrEmpty(domain.Name))
                    {
                        return default;
                    }
                    Telemetry.TrackTrace($"DomainName: {domain.Name}", SeverityLevel.Information);
                    return FindByIdentity(identityValue, domain.Name);
                }
                catch (Exception ex)
                {
                    Telemetry.TrackTrace(ex.Message, SeverityLevel.Error);
                    return default;
                }
            }
        }
        catch (SerializationException)
        {
            // Sometimes Microsoft throws a Serialization exception: Sample System.DirectoryServices.AccountManagement.PrincipalOperationException: Some directory properties could not be loaded onto the server. Verify that the username and password are correct. See inner exception for more information. ---> System.Runtime.Serialization.SerializationException:
            // as a result of falsely organized Active Directory? https://social.msdn.microsoft.com/Forums/da-DK/06e52dc3-cc4b-4bcf-86ce-2013ea58b323/bug-amp-sameaccountname-removed?forum=csharpgeneral
        }
        finally
        {
            if (disposeCtx)
            {
                ctx.Dispose();
            }
        }

        // Reached when a COM error occurs after a domain name was already given, or after a
        // SerializationException is swallowed.
        Telemetry.TrackTrace($"UserPrincipal not found: {identityValue}", SeverityLevel.Error);
        return default;
    }

    /// <summary>
    /// Looks up the <see cref="UserPrincipal"/> in <see cref="Domain"/> and <see cref="GetPrincipalDisplayName(UserPrincipal)"/>
    /// </summary>
    public string GetPrincipalDisplayName(string identityValue, string domainName = default, PrincipalContext ctx = default)
    {
        var principal = this.FindByIdentity(identityValue, domainName, ctx);

        // A missing or disabled user yields null here before any name is read.
        if (principal == null)
        {
            return default;
        }
        return GetPrincipalDisplayName(principal);
    }
    public string GetPrincipalDisplayName(UserPrincipal principal)
    {
        if (principal == null)
        {
            return default;
        }

        // For example, a principal with an empty DisplayName but a set UserPrincipalName returns
        // the UPN; if all three names are empty, the result is null.
        if (!String.IsNullOrEmpty(principal.DisplayName))
        {
            return principal.DisplayName;
        }

        if (!String.IsNullOrEmpty(principal.UserPrincipalName))
        {
            return principal.UserPrincipalName;
        }

        if (!String.IsNullOrEmpty(principal.SamAccountName))
        {
            return principal.SamAccountName;
        }

        return default;
    }
}
