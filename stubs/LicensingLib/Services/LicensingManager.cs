// Stand-in for the licence service, which can't be had here. It always refuses: there is no
// licence to find, so every initialisation and every check fails and raises
// LicenseCheckFailedEvent, whatever is passed.
using LicensingLib.Services.Interfaces;

namespace LicensingLib.Services;

public class LicensingManager : ILicensingManager
{
    public event EventHandler LicenseCheckFailedEvent;

    public void InitializeLicensingManager(bool onlyIfOnline) => DoLicenseCheck(onlyIfOnline);

    public Task InitializeLicensingManagerAsync(bool onlyIfOnline)
    {
        DoLicenseCheck(onlyIfOnline);
        return Task.CompletedTask;
    }

    public void DoLicenseCheck(bool onlyIfOnline) => LicenseCheckFailedEvent?.Invoke(this, EventArgs.Empty);
}
