// Stand-in for the licence service, which can't be had here. It always refuses: no signature can
// be verified, so every assembly or key file check answers false.
using LicensingLib.Services.Interfaces;

namespace LicensingLib.Services;

public class CryptographyService : ICryptographyService
{
    public bool AssemblyCheck(params string[] paths) => false;
}
