using CommonLib.DI;
using LicensingLib.DI;
using Microsoft.Extensions.DependencyInjection;
using STM32Communications.DI;

namespace App.Views;

/// <summary>
/// What the terminal resolves: CommonLib's navigation, local data and dialogs, the device link,
/// the licence service, the connection layer over the device's radio (the local connections
/// service, the discovery manager, the device history and the settings, under the connection
/// manager), the device watcher, the device menu with its items, and the main window with its
/// view model.
/// </summary>
public static class ServiceRegistration
{
    public static void ConfigureServices(IServiceCollection services)
    {
        ConfigureTerminalServices(services);
        services.AddSingleton<DeviceMenuViewModel>();
        services.AddSingleton<MainViewModel>();
        services.AddSingleton<MainWindow2>();
        services.AddSingleton<WindowHandleProvider>();
    }

    /// <summary>
    /// All but the device menu, the window's view model, the window and its provider, whose WPF
    /// types the tests cannot load.
    /// </summary>
    public static void ConfigureTerminalServices(IServiceCollection services)
    {
        services.RegisterCommonLibServices();
        services.RegisterDialogService();
        services.RegisterSTM32CommunicationsLibServices();
        services.RegisterLicensingLibService();
        services.AddSingleton<TSNLNRFLocalConnectionsService>();
        services.AddSingleton<BluetoothDiscoveryManager>();
        services.AddSingleton<DeviceStore, BLEDevicePersistence>();
        services.AddSingleton<AppSettings, TerminalSettings>();
        services.AddSingleton<ConnectionManager>();
        services.AddSingleton<IConnectionManager>(provider => provider.GetRequiredService<ConnectionManager>());
        services.AddSingleton<IDeviceWatcher, DeviceWatcher>();
        services.AddSingleton<RemoteAccessMenuItemViewModel>();
        services.AddSingleton<ActionMenuItemViewModel>();
    }
}
