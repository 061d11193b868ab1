using CommonLib.Services.Interfaces;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events.Args;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using LicensingLib.Services.Interfaces;

/// <summary>
/// MainWindow ViewModel
/// </summary>
public sealed partial class MainWindowViewModel : CommonLib.ViewModels.AbstractBaseMainWindowViewModel
{
	private readonly ILicensingManager _licenseManager;

    public MainWindowViewModel(INavigationService navigationService, IDolphinBookshelfService dolphinBookshelfService, IDolphinReaderService dolphinReaderService, ILicensingManager licensingManager)
		: base(navigationService)
	{
		_licenseManager = licensingManager;
		// Both Dolphin services send their OnLogging events to the same OnErrorLoggingHandler, so
		// bookshelf and reader messages are handled the same way.
		dolphinBookshelfService.OnLogging += OnErrorLoggingHandler;
		dolphinReaderService.OnLogging += OnErrorLoggingHandler;
    }
}
