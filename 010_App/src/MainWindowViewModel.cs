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

    /// <summary>
    /// Shows the first menu: the bookshelf's start page.
    /// </summary>
    public void LoadTabs()
    {
        _navigationService.NavigateTo(typeof(BookshelfInitViewModel), null, null, CommonLib.Models.NavigationType.INITIAL);
    }

    /// <summary>
    /// The reader keeps no search history, so there is nothing to suggest.
    /// </summary>
    public void LoadSearchSuggestions()
    {
    }

    /// <summary>
    /// The Dolphin services' messages go to the program's log at their own level.
    /// </summary>
    private void OnErrorLoggingHandler(object? sender, LoggingEventArgs e)
    {
        NLogger.Log(e.Level, e.Message, NLogTarget.DEFAULT, e.Exception, e.FilePath, e.LineNumber);
    }
}
