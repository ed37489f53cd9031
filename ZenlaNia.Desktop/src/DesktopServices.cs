/*
 * Builds a service collection holding one singleton instance per desktop service and hands it to
 * Environment.RegisterServices. The instances are created here at registration, not on first
 * request.
 */
using Microsoft.Extensions.DependencyInjection;
using ZenlaNia.Azure.Shared.Services;

namespace ZenlaNia;

public static class DesktopServices
{
    public static void RegisterDefaultDIServices()
    {
        var services = new ServiceCollection();
        services.AddSingleton<IImpersonationService>(new ImpersonationService());
        services.AddSingleton<IDataProtectionService>(new DataProtectionService());

        services.AddSingleton<IGlobalizationService>(new GlobalizationService());

        services.AddSingleton<IUserPrincipalService>(new UserPrincipalService());

        Environment.RegisterServices(services);
    }
}
