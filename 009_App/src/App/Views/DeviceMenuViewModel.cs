/*
 * Presents a menu of displays plus two fixed entries and keeps it in step with connection and
 * device-watcher events. The constructor subscribes to those events and loads devices, then waits
 * for boot sync, either at once or behind a please-wait dialog; after that wait the menu is
 * rebuilt on the UI thread. A semaphore connects the BootSyncCompleted event to that wait.
 * IsBootSyncComplete and HasDevices together decide which fixed entries are enabled. Dispose
 * detaches every handler and disposes the services, the semaphore and the remote access entry.
 */
using CommonLib.Helpers;
using CommonLib.ViewModels;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using Zaltaria.NLogger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace App.Views;

public sealed partial class DeviceMenuViewModel : AbstractBaseMenuViewModel, IDisposable
{
    /// <summary>
    /// Upper bound on how long WaitForBootCompleted waits for boot sync before building the menu
    /// anyway.
    /// </summary>
    private const int TimeoutSeconds = 10;

    private readonly IConnectionManager _ConnectionManager;
    private readonly IDeviceWatcher _DeviceWatcher;
    private readonly IDialogService _DialogService;
    private readonly RemoteAccessMenuItemViewModel _RemoteAccessMenuItem;
    private readonly ActionMenuItemViewModel _ActionMenuItem;
    private bool _Disposed;
    private string _HeaderTitle;
    /// <summary>
    /// Signalled by the BootSyncCompleted handler and awaited by WaitForBootCompleted; disposed in
    /// Dispose.
    /// </summary>
    private readonly SemaphoreSlim _BootSyncCompleted;
    private bool _IsBootSyncComplete;
    private bool _HasDevices;

    public event EventHandler Refreshed;

    /// <summary>
    /// Constructor.
    /// </summary>
    public DeviceMenuViewModel(RemoteAccessMenuItemViewModel remoteAccessMenuItem, ActionMenuItemViewModel actionMenuItem,
        IDialogService dialogService, IConnectionManager connectionManager, IDeviceWatcher deviceWatcher, INavigationService navigationService)
        : base(navigationService)
    {
        _HeaderTitle = string.Empty;
        // Initial count 0 and maximum 1, so WaitAsync only succeeds after a Release from the
        // BootSyncCompleted handler.
        _BootSyncCompleted = new SemaphoreSlim(0, 1);

        _ConnectionManager = connectionManager;
        _DeviceWatcher = deviceWatcher;
        _DialogService = dialogService;
        _RemoteAccessMenuItem = remoteAccessMenuItem;
        _ActionMenuItem = actionMenuItem;

        HeaderTitle = ResourceStrings.DisplayText;
        _ConnectionManager.DisplayDetected += ConnectionManager_DisplayDetected;
        _ConnectionManager.DisplayListChanged += ConnectionManager_DisplayListChanged;
        _ConnectionManager.BootSyncCompleted += ConnectionManager_BootSyncCompleted;
        _ConnectionManager.DisplayOffline += ConnectionManager_DisplayOffline;
        _DeviceWatcher.DeviceOnlineStateChanged += DeviceWatcher_DeviceOnlineStateChanged;
        _DeviceWatcher.LoadDevices();

        // With the autoConnectUsbDevice switch, the wait starts during construction with no
        // dialog. Otherwise the please-wait dialog is queued at Loaded priority, so it runs once
        // the dispatcher has processed loading.
        if (Environment.GetCommandLineArgs().Any(arg => arg.Equals("autoConnectUsbDevice", StringComparison.OrdinalIgnoreCase)))
        {
            NLogger.Debug("New 'autoConnectUsbDevice' parameter is used - start immediately");
            // The returned task is not awaited, so the constructor finishes while the wait is
            // still running.
            WaitForBootCompleted();
        }
        else
        {
            DispatcherHelper.Dispatcher.InvokeAsync(StartBootSequence, System.Windows.Threading.DispatcherPriority.Loaded);
        }
    }

    public string HeaderTitle
    {
        get
        {
            return _HeaderTitle;
        }
        set
        {
            RaiseAndSetIfChanged(ref _HeaderTitle, value);
        }
    }

    public bool IsBootSyncComplete
    {
        get
        {
            return _IsBootSyncComplete;
        }
        // No equality check here: every assignment raises the change notification and recomputes
        // which fixed entries are enabled.
        private set
        {
            _IsBootSyncComplete = value;
            OnPropertyChanged(nameof(IsBootSyncComplete));
            UpdateMenuItemsAccess();
        }
    }

    public bool HasDevices
    {
        get { return _HasDevices; }
        private set { RaiseAndSetIfChanged(ref _HasDevices, value); }
    }

    private void ConnectionManager_DisplayDetected(object sender, EventArgs e)
    {
        NLogger.Info(StringTable.Get(-1893616447));
        InvokeRefresh();
    }

    /// <summary>
    /// A true flag reconnects the displays already attached; a false flag disconnects all of them.
    /// </summary>
    private void DeviceWatcher_DeviceOnlineStateChanged(object sender, FlagEventArgs e)
    {
        if (e.GetValue())
        {
            NLogger.Info(StringTable.Get(-1893616502));
            ReconnectConnectedDevicesAsync();
            return;
        }

        NLogger.Info(StringTable.Get(-1893615758));
        _ConnectionManager.DisconnectAll();
    }

    private async Task ReconnectConnectedDevicesAsync()
    {
        NLogger.Info($"Allowing to connect already attached display imitating it is just connected");

        // To allow correct reconnecting ToList is used to be sure all elements are enumerated when device removed before e. Check https://stackoverflow.com/questions/604831/collection-was-modified-enumeration-operation-may-not-execute
        var devices = _ConnectionManager.GetConnectedDevices().ToList();
        // Devices are connected one after another; a failure is logged and the loop moves on to
        // the next device.
        foreach (var device in devices)
        {
            try
            {
                NLogger.Info(StringTable.Get(-1893616752) + device.Name + StringTable.Get(-1893617036));
                await _ConnectionManager.ConnectAsync(device);
            }
            catch (Exception ex)
            {
                NLogger.Error(StringTable.Get(-1893617065) + device.Name + StringTable.Get(-1893617099) + ex.Message);
            }
        }
    }

    /// <summary>
    /// A null argument is logged and dropped. Otherwise the event is handled synchronously on the
    /// UI thread, so the raising thread waits for it.
    /// </summary>
    private void ConnectionManager_DisplayListChanged(object sender, DeviceEventArgs e)
    {
        if (e == null)
        {
            NLogger.Warn(StringTable.Get(-1893615840));
            return;
        }

        NLogger.Info($"{StringTable.Get(-1893615644)}{e.GetDevice()?.Name}{StringTable.Get(-1893615673)}{e.GetChangeType()}");
        DispatcherHelper.Dispatcher.Invoke(() => HandleDeviceEvent(e));
    }

    /// <summary>
    /// The flag is set before the disposal check, so entry access is updated even after Dispose.
    /// </summary>
    private void ConnectionManager_BootSyncCompleted(object sender, EventArgs e)
    {
        NLogger.Info("Boot sync completed, checking if flag is to be released...");
        IsBootSyncComplete = true;

        // After Dispose the semaphore is disposed, so no Release is attempted. The catch below
        // covers a Dispose that happens between this check and the Release.
        if (_Disposed)
        {
            NLogger.Warn("Trying to release _BootSyncCompleted which is already disposed");
            return;
        }

        try
        {
            _BootSyncCompleted.Release();
        }
        catch (ObjectDisposedException)
        {
            // This may happen just because race
            NLogger.Debug("Received exception while trying to release _BootSyncCompleted, just ignore it...");
        }
    }

    /// <summary>
    /// Rebuilds the menu and raises Refreshed on the UI thread.
    /// </summary>
    private void ConnectionManager_DisplayOffline(object sender, EventArgs e)
    {
        NLogger.Info($"! (E) HomeMenu about to refresh menu - device is offline");
        DispatcherHelper.Dispatcher.Invoke(OnRefreshed);
    }

    private async Task WaitForBootCompleted()
    {
        try
        {
            NLogger.Info($"Waiting for boot sequence to finish, this can last {TimeoutSeconds}s maximum...");
            // WaitAsync returns false on timeout. A timeout, a success and an exception all end in
            // the finally block.
            if (!await _BootSyncCompleted.WaitAsync(TimeSpan.FromSeconds(TimeoutSeconds)))
            {
                NLogger.Warn($"{nameof(DeviceMenuViewModel)}: Boot sequence not completed in {TimeoutSeconds}s, assuming failure and going forward...");
            }
            else
            {
                NLogger.Info($"Boot sequence completed...");
            }
        }
        catch (Exception ex)
        {
            NLogger.Error($"Error while waiting for boot sequence to finish", ex);
        }
        finally
        {
            // Because this is in finally, the menu is built once per wait whatever the outcome. It
            // runs on the UI thread.
            DispatcherHelper.Dispatcher.Invoke(RebuildMenuItems);
        }
    }

    private void RebuildMenuItems()
    {
        var menuItems = new List<AbstractBaseMenuItemViewModel>();

        // The ordered query is lazy: it is enumerated once by the loop and again by Any below.
        // Devices with a higher ConnectionState value come first.
        var devices = _ConnectionManager.GetDevices().OrderByDescending(device => device.ConnectionState);
        foreach (var device in devices)
        {
            menuItems.Add(new DeviceMenuItemViewModel(device, _ConnectionManager, _DeviceWatcher, _DialogService));
        }

        // The two fixed entries always follow the devices, so the list has at least two items even
        // with no devices.
        menuItems.Add(_RemoteAccessMenuItem);
        menuItems.Add(_ActionMenuItem);

        // Must be set before UpdateMenuItemsAccess runs, which reads it to enable the action
        // entry.
        HasDevices = devices.Any();

        SetItems(menuItems);

        UpdateMenuItemsAccess();
    }

    /// <summary>
    /// Example: boot sync done and no devices gives remote access enabled and the action entry
    /// disabled. Before boot sync both entries are disabled.
    /// </summary>
    private void UpdateMenuItemsAccess()
    {
        _RemoteAccessMenuItem.IsEnabled = IsBootSyncComplete;
        _ActionMenuItem.IsEnabled = IsBootSyncComplete && HasDevices;
    }

    private void RefreshOnUiThread()
    {
        Refresh();
        UpdateMenuItemsAccess();
    }

    /// <summary>
    /// Invoke is synchronous, so the calling thread waits until the rebuild finishes.
    /// </summary>
    private void InvokeRefresh()
    {
        DispatcherHelper.Dispatcher.Invoke(RefreshOnUiThread);
    }

    public void Refresh()
    {
        RebuildMenuItems();
    }

    /// <summary>
    /// When connecting succeeds and an element is given, a UI Automation notification announces the
    /// device. Any exception is logged and shown as a message box, not rethrown.
    /// </summary>
    public async Task ConnectAndAnnounceDeviceAsync(IBluetoothDevice device, UIElement element)
    {
        NLogger.Info(StringTable.Get(-1893617129) + device.Name);

        try
        {
            await _ConnectionManager.ConnectAsync(device);
            if (element != null)
            {
                UIAutomationHelper.RaiseNotification(string.Format(ResourceStrings.GetLocalizedText14(), device.Name), element, StringTable.Get(-1893616902));
            }
        }
        catch (Exception ex)
        {
            NLogger.Error(StringTable.Get(-1893616957) + device.Name, ex);
            _DialogService.ShowGenericMessageBox(ResourceStrings.GetLocalizedText10());
        }
    }

    /// <summary>
    /// Returns false if the user declines, or if removal throws. Otherwise it returns the
    /// connection manager's result.
    /// </summary>
    public async Task<bool> ConfirmRemoveAsync(IBluetoothDevice device)
    {
        NLogger.Info($"About to remove display {device.Name}");

        // Yes is the default button of the confirmation dialog.
        if (!_DialogService.ShowYesNoDialog(ResourceStrings.GetLocalizedText29(), ResourceStrings.GetLocalizedText30(), null, null, MessageBoxImage.None, MessageBoxResult.Yes))
        {
            return false;
        }

        try
        {
            return await _ConnectionManager.RemoveDeviceAsync(device);
        }
        catch (Exception ex)
        {
            NLogger.Error($"Failed to remove the display {device.Name}", ex);
            _DialogService.ShowGenericMessageBox(ResourceStrings.GetLocalizedText12());
        }

        return false;
    }

    public void UnregisterDevice(IBluetoothDevice device)
    {
        NLogger.Info(StringTable.Get(-1893616074) + device.Name);
        _ConnectionManager.Unregister(device);
    }

    /// <summary>
    /// Remove all devices current user can work with from device list.
    /// </summary>
    public void ClearDevices()
    {
        _ConnectionManager.ClearDevices();
    }

    /// <summary>
    /// Passes the connection manager's eject result through unchanged.
    /// </summary>
    public async Task<bool> EjectDeviceAsync(IBluetoothDevice device)
    {
        return await _ConnectionManager.EjectAsync(device);
    }

    /// <summary>
    /// When LoadDevices returns true, a generic message is shown and nothing is ejected.
    /// </summary>
    public async Task EjectAndUnregisterDeviceAsync(IBluetoothDevice device)
    {
        if (_DeviceWatcher.LoadDevices())
        {
            _DialogService.ShowGenericMessageBox(ResourceStrings.GetGenericMessage());
            return;
        }

        NLogger.Info($"Checking/Attempting to verify {device.Name}");
        var success = await EjectDeviceAsync(device);
        // The device is unregistered only after a successful eject. A failed eject is only logged.
        if (success)
        {
            NLogger.Info(StringTable.Get(-1893616874) + device.Name);
            UnregisterDevice(device);
            // Tells bindings to re-read the list after the device was unregistered.
            OnPropertyChanged(nameof(ListItems));
        }
        else
        {
            NLogger.Warn($"FAILED to verify device {device.Name}");
        }
    }

    /// <summary>
    /// The _Disposed flag makes repeated calls do nothing. It is set before the semaphore is
    /// disposed, so the BootSyncCompleted handler can see it and skip Release.
    /// </summary>
    public void Dispose()
    {
        if (_Disposed)
        {
            return;
        }

        _Disposed = true;
        _ConnectionManager.DisplayDetected -= ConnectionManager_DisplayDetected;
        _ConnectionManager.DisplayListChanged -= ConnectionManager_DisplayListChanged;
        _ConnectionManager.BootSyncCompleted -= ConnectionManager_BootSyncCompleted;
        _ConnectionManager.DisplayOffline -= ConnectionManager_DisplayOffline;
        _DeviceWatcher.DeviceOnlineStateChanged -= DeviceWatcher_DeviceOnlineStateChanged;
        // The watcher is stopped before it is disposed.
        _DeviceWatcher.Stop();
        _DeviceWatcher.Dispose();

        _ConnectionManager.Dispose();
        _BootSyncCompleted?.Dispose();
        _RemoteAccessMenuItem.Dispose();
        // Empties the menu list so it holds no references to the entries.
        _listItems.Clear();
        GC.SuppressFinalize(this);
    }

    private void StartBootSequence()
    {
        // Hands WaitForBootCompleted to the dialog service as the work shown behind the
        // please-wait dialog.
        _DialogService.ShowPleaseWaitDialog(ResourceStrings.GetLocalizedText25(), WaitForBootCompleted);
    }

    private void OnRefreshed()
    {
        // The rebuild happens first, so Refreshed subscribers see the updated list.
        Refresh();
        Refreshed?.Invoke(this, EventArgs.Empty);
    }
}
