using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;

namespace App.Views;

/// <summary>
/// The main window's view model. It holds the connection manager, so the terminal's hosts are
/// managed from the start, and gives the window the device's product name as its title.
/// </summary>
public sealed class MainViewModel : AbstractBaseMainWindowViewModel, IDisposable
{
    private readonly ConnectionManager _connectionManager;
    private string _title = string.Empty;

    public MainViewModel(INavigationService navigationService, ConnectionManager connectionManager)
        : base(navigationService)
    {
        _connectionManager = connectionManager;
    }

    public string Title
    {
        get => _title;
        private set => RaiseAndSetIfChanged(ref _title, value);
    }

    /// <summary>
    /// Called once, when the window gets this view model: the window shows the view model each
    /// navigation brings.
    /// </summary>
    public void qk()
    {
        _navigationService.OnNavigationEvent += OnNavigationEvent;
    }

    /// <summary>
    /// Called once, after qk: the title becomes the device's product name.
    /// </summary>
    public async void ql()
    {
        Title = await _connectionManager.GetProductNameAsync() ?? string.Empty;
    }

    public void Dispose()
    {
        _navigationService.OnNavigationEvent -= OnNavigationEvent;
        _connectionManager.Dispose();
    }

    private void OnNavigationEvent(object sender, NavigationContext context)
    {
        ViewModel = context.ViewModel;
    }
}
