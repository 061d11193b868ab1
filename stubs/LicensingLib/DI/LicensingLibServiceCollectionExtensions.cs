// Stand-in for the licence service, which can't be had here. It always refuses: every licence
// check fails and every assembly check answers false. No key, setting or date lets it pass.
using LicensingLib.Services;
using LicensingLib.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace LicensingLib.DI;

public static class LicensingLibServiceCollectionExtensions
{
    public static IServiceCollection RegisterLicensingLibService(this IServiceCollection services)
    {
        services.AddSingleton<ILicensingManager, LicensingManager>();
        services.AddSingleton<ICryptographyService, CryptographyService>();
        return services;
    }
}
