// Stand-in for the licence service, which can't be had here. It always refuses: no assembly or
// key file passes the check.
namespace LicensingLib.Services.Interfaces;

public interface ICryptographyService
{
    bool AssemblyCheck(params string[] paths);
}
