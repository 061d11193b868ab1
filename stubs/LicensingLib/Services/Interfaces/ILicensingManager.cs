// Stand-in for the licence service, which can't be had here. It always refuses: every licence
// check fails and raises LicenseCheckFailedEvent.
namespace LicensingLib.Services.Interfaces;

public interface ILicensingManager
{
    event EventHandler LicenseCheckFailedEvent;

    void InitializeLicensingManager(bool onlyIfOnline);

    Task InitializeLicensingManagerAsync(bool onlyIfOnline);

    void DoLicenseCheck(bool onlyIfOnline);
}
