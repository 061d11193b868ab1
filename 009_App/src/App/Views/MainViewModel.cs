using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;

namespace App.Views;

/// <summary>
/// The main window's view model: it shows the device menu, and gives the window the device's
/// product name as its title.
/// </summary>
public sealed class MainViewModel : AbstractBaseMainWindowViewModel, IDisposable
{
    private readonly DeviceMenuViewModel _deviceMenu;
    private readonly ConnectionManager _connectionManager;
    private string _title = string.Empty;

    public MainViewModel(INavigationService navigationService, DeviceMenuViewModel deviceMenu, ConnectionManager connectionManager)
        : base(navigationService)
    {
        _deviceMenu = deviceMenu;
        _connectionManager = connectionManager;
    }

    public string Title
    {
        get => _title;
        private set => RaiseAndSetIfChanged(ref _title, value);
    }

    /// <summary>
    /// Called once, when the window gets this view model: the device menu is the first view, and
    /// the window then shows the view model each navigation brings.
    /// </summary>
    public void InitializeNavigation()
    {
        _navigationService.InitNavigationContext(_deviceMenu, RegionType.Main);
        _navigationService.OnNavigationEvent += OnNavigationEvent;
        ViewModel = _deviceMenu;
    }

    /// <summary>
    /// Called once, after InitializeNavigation: the title becomes the device's product name.
    /// </summary>
    public async void LoadTitle()
    {
        Title = await _connectionManager.GetProductNameAsync() ?? string.Empty;
    }

    /// <summary>
    /// The menu lets go of the connections, the device watcher and the scan.
    /// </summary>
    public void Dispose()
    {
        _navigationService.OnNavigationEvent -= OnNavigationEvent;
        _deviceMenu.Dispose();
    }

    private void OnNavigationEvent(object sender, NavigationContext context)
    {
        ViewModel = context.ViewModel;
    }
}
