using App.Views;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using DeviceStandIn;
using Microsoft.Extensions.DependencyInjection;
using Program.Tests.STM32Communications;
using STM32Communications.Hid.Interfaces;

namespace Program.Tests.BrailleTerminal;

/// <summary>
/// The terminal's connection layer as the program registers it, on the device stand-in, with its
/// configuration folder in a temporary folder. The dialog service needs WPF, so it is null: these
/// paths show no dialog, but the one that closes the pairing dialog, which ends there.
/// </summary>
[Collection(nameof(DeviceLinkTests))]
public sealed class ConnectionManagerTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), $"terminal-{Guid.NewGuid():N}");
    private readonly BrailleDevice _device = new() { ModelName = "CELL200" };
    private readonly List<DeviceEventArgs> _changes = [];
    private readonly SemaphoreSlim _changed = new(0);
    private ServiceProvider? _services;

    private static byte[] Host(int number) => [0x0A, 0x0B, 0x0C, 0x0D, 0x0E, (byte)number];

    private BLEDevicePersistence Store() => new(new ConfigurationFolder(_folder));

    private void InRange(params int[] numbers)
    {
        foreach (int number in numbers)
        {
            _device.HostsInRange[Convert.ToHexString(Host(number))] = $"Host {number}";
        }
    }

    private ServiceProvider Services(BrailleDevice? device, bool slowHistory = false)
    {
        var services = new ServiceCollection();
        ServiceRegistration.ConfigureTerminalServices(services);
        services.AddSingleton<IHidProtobufDeviceFactory>(new BrailleDeviceFactory(device));
        services.AddSingleton<ILocalDataService>(new ConfigurationFolder(_folder));
        services.AddSingleton<IDialogService>(_ => null!);
        if (slowHistory)
        {
            services.AddSingleton<DeviceStore>(provider => new SlowHistory(Store(), provider.GetRequiredService<BluetoothDiscoveryManager>()));
        }
        return _services = services.BuildServiceProvider();
    }

    /// <summary>
    /// Stores the hosts first (host 1 first in the history), then starts the manager.
    /// </summary>
    private ConnectionManager Start(bool autoConnect, int stored, bool connectedBefore = false, bool slowHistory = false)
    {
        BLEDevicePersistence store = Store();
        for (int number = 1; number <= stored; number++)
        {
            store.Add(new MacAddress(Host(number), $"Host {number}"));
            if (connectedBefore)
            {
                store.SetConnected(Host(number));
            }
        }
        if (!autoConnect)
        {
            File.WriteAllText(Path.Combine(_folder, "-1893624881", "AutoConnectDisabled"), "");
        }

        ConnectionManager manager = Services(_device, slowHistory).GetRequiredService<ConnectionManager>();
        manager.DeviceConnectionChanged += (_, e) =>
        {
            lock (_changes)
            {
                _changes.Add(e);
            }
            _changed.Release();
        };
        return manager;
    }

    /// <summary>Waits for the manager to tell the given change that many times.</summary>
    private async Task<List<BluetoothDevice2>> Changed(DeviceDescriptor change, int count)
    {
        while (true)
        {
            lock (_changes)
            {
                List<BluetoothDevice2> devices = _changes.Where(e => e.GetChangeType() == change).Select(e => e.GetDevice()).ToList();
                if (devices.Count >= count)
                {
                    return devices;
                }
            }
            if (!await _changed.WaitAsync(TimeSpan.FromSeconds(10)))
            {
                throw new TimeoutException($"{change} was told fewer than {count} times");
            }
        }
    }

    [Fact]
    public async Task AStoredHostInRangeConnectsPairsAndBecomesActiveAndOneOutOfRangeFails()
    {
        InRange(2);
        ConnectionManager manager = Start(autoConnect: false, stored: 2);

        Assert.True(await manager.ConnectDeviceAsync(new BluetoothDevice3 { BluetoothAddressAsBytes = Host(2) }));
        BluetoothDevice2 connected = Assert.Single(await Changed(DeviceDescriptor.Connected, 1));
        Assert.Equal("Host 2", connected.Name);
        Assert.True(connected.IsConnected && connected.IsActive);
        Assert.Equal([Convert.ToHexString(Host(2))], _device.PairedHosts);
        Assert.Equal(Convert.ToHexString(Host(2)), _device.ActiveHost);
        // The host just connected is the most recent record, stamped with its connection.
        Assert.Equal(["Host 2", "Host 1"], Store().GetAll().Select(record => record.Name));
        Assert.NotEqual(default, Store().GetAll()[0].GetLastConnection());

        Assert.False(await manager.ConnectDeviceAsync(new BluetoothDevice3 { BluetoothAddressAsBytes = Host(1) }));
        Assert.Single(_device.PairedHosts);
    }

    [Fact]
    public async Task TheSixthConnectionIsRefusedOneHostStaysActiveAndDisconnectAndRemoveReachTheDevice()
    {
        InRange(1, 2, 3, 4, 5, 6);
        ConnectionManager manager = Start(autoConnect: false, stored: 6);

        for (int number = 1; number <= 5; number++)
        {
            Assert.True(await manager.ConnectDeviceAsync(new BluetoothDevice3 { BluetoothAddressAsBytes = Host(number) }));
            await Changed(DeviceDescriptor.Connected, number);
        }
        Assert.False(await manager.ConnectDeviceAsync(new BluetoothDevice3 { BluetoothAddressAsBytes = Host(6) }));

        List<BluetoothDevice2> connected = await Changed(DeviceDescriptor.Connected, 5);
        Assert.Equal("Host 5", Assert.Single(connected, device => device.IsActive).Name);
        Assert.Equal(5, _device.ConnectedHosts.Count);

        await manager.RemoveDeviceAsync(connected[0]);
        Assert.Same(connected[0], Assert.Single(await Changed(DeviceDescriptor.Removed, 1)));
        Assert.DoesNotContain(Store().GetAll(), record => record.Name == "Host 1");
        Assert.DoesNotContain(Convert.ToHexString(Host(1)), _device.PairedHosts);

        await manager.DisconnectAsync();
        Assert.Equal(4, (await Changed(DeviceDescriptor.Disconnected, 4)).Count);
        Assert.Empty(_device.ConnectedHosts);
        Assert.Null(_device.ActiveHost);
    }

    [Fact]
    public async Task TheStoredHostsReconnectAtStartFiveAtTheMost()
    {
        var reconnected = new TaskCompletionSource();
        InRange(1, 2, 3, 4, 5, 6, 7);
        ConnectionManager manager = Start(autoConnect: true, stored: 7, connectedBefore: true);
        // The start tells its state after its discovery, then after its reconnection pass.
        manager.TerminalServiceState += (_, _) =>
        {
            if (_device.ConnectedHosts.Count >= 5)
            {
                reconnected.TrySetResult();
            }
        };

        await reconnected.Task.WaitAsync(TimeSpan.FromSeconds(30));

        Assert.Equal(Enumerable.Range(1, 5).Select(number => Convert.ToHexString(Host(number))), _device.ConnectedHosts);
    }

    [Fact]
    public void WithAutoConnectOffTheStoredHostsAreNotReconnectedAndTheBootSyncIsOver()
    {
        // The start runs at once to its end here: the radio answers nothing before it.
        InRange(1, 2, 3);
        IConnectionManager connections = Start(autoConnect: false, stored: 3, connectedBefore: true);
        bool bootSync = false;
        // The menu subscribes after the start: it hears of the boot sync at once.
        connections.BootSyncCompleted += (_, _) => bootSync = true;

        Assert.Empty(_device.ConnectedHosts);
        Assert.Equal(3, connections.GetDevices().Count());
        Assert.True(bootSync);
    }

    [Fact]
    public async Task WithAutoConnectOffNoStartReconnectsTheStoredHostsThoughItsDiscoveryEndsFirst()
    {
        InRange(1, 2, 3);
        for (int start = 1; start <= 3; start++)
        {
            IConnectionManager connections = Start(autoConnect: false, stored: 3, connectedBefore: true, slowHistory: true);
            IBluetoothDevice host = connections.GetDevices().Single(device => device.Name == "Host 3");

            // The device answers the user's connection after what the start asked of it before.
            Assert.True(await connections.ConnectAsync(host));
            await Changed(DeviceDescriptor.Connected, start);

            Assert.Equal([Convert.ToHexString(Host(3))], _device.ConnectedHosts);
            // The manager lets go of its connection.
            _services!.Dispose();
        }
    }

    [Fact]
    public async Task AHostPairedWhileScanningIsStoredAndThe21stRecordEvictsTheOldestOther()
    {
        ConnectionManager manager = Start(autoConnect: false, stored: 20);
        var discovered = new TaskCompletionSource();
        manager.TerminalServiceState += (_, _) => discovered.TrySetResult();
        _device.HostsInRange[Convert.ToHexString(Host(21))] = "New host";

        // The scan starts once the start's discovery is over (it tells the state then).
        await discovered.Task.WaitAsync(TimeSpan.FromSeconds(30));
        await manager.StartScanAsync();

        Assert.Equal("New host", Assert.Single(await Changed(DeviceDescriptor.Connected, 1)).Name);
        List<string> names = Store().GetAll().Select(record => record.Name).ToList();
        Assert.Equal(20, names.Count);
        Assert.Contains("New host", names);
        Assert.DoesNotContain("Host 20", names);
    }

    [Fact]
    public async Task WithoutTheDeviceTheRadioIsNotAvailable()
    {
        BluetoothDiscoveryManager discovery = Services(null).GetRequiredService<BluetoothDiscoveryManager>();

        Assert.False(await discovery.IsAdapterAvailableAsync());
        Assert.Null(await discovery.ConnectAsync(Host(1)));
    }

    [Fact]
    public async Task TheMenuListsTheHostsWithTheirStateAndConnectsEjectsUnregistersAndClearsThem()
    {
        InRange(1, 2, 3);
        Start(autoConnect: false, stored: 3);
        IConnectionManager connections = _services!.GetRequiredService<IConnectionManager>();
        Assert.Same(_services.GetRequiredService<ConnectionManager>(), connections);
        Assert.Equal(["Host 1", "Host 2", "Host 3"], connections.GetDevices().Select(device => device.Name));
        IBluetoothDevice host = connections.GetDevices().Single(device => device.Name == "Host 2");

        Assert.True(await connections.ConnectAsync(host));
        await Changed(DeviceDescriptor.Connected, 1);
        Assert.Equal(ConnectionState.ConnectedActive, host.ConnectionState);
        Assert.Same(host, Assert.Single(connections.GetConnectedDevices()));

        Assert.True(await connections.EjectAsync(host));
        Assert.Equal(ConnectionState.NotConnected, host.ConnectionState);
        Assert.Empty(_device.ConnectedHosts);

        connections.Unregister(host);
        Assert.DoesNotContain(host, connections.GetDevices());
        Assert.DoesNotContain(Store().GetAll(), record => record.Name == "Host 2");
        // The radio keeps its pairing.
        Assert.Contains(Convert.ToHexString(Host(2)), _device.PairedHosts);

        connections.ClearDevices();
        Assert.Empty(connections.GetDevices());
        Assert.Empty(Store().GetAll());
    }

    [Fact]
    public async Task TheStartsDiscoveryCompletesTheBootSyncWithNoHostConnected()
    {
        var bootSync = new TaskCompletionSource();
        var offline = new TaskCompletionSource();
        IConnectionManager connections = Start(autoConnect: true, stored: 0);
        connections.BootSyncCompleted += (_, _) => bootSync.TrySetResult();
        connections.DisplayOffline += (_, _) => offline.TrySetResult();

        await Task.WhenAll(bootSync.Task, offline.Task).WaitAsync(TimeSpan.FromSeconds(30));
    }

    [Fact]
    public void TheWatcherTellsWhenTheDeviceIsPluggedInAndOut()
    {
        var usb = new UsbPort { Device = _device };
        var services = new ServiceCollection();
        ServiceRegistration.ConfigureTerminalServices(services);
        services.AddSingleton<IHidProtobufDeviceFactory>(usb);
        _services = services.BuildServiceProvider();
        IDeviceWatcher watcher = _services.GetRequiredService<IDeviceWatcher>();
        List<bool> states = [];
        watcher.DeviceOnlineStateChanged += (_, e) => states.Add(e.GetValue());

        Assert.True(watcher.LoadDevices());
        usb.Device = null;
        Assert.False(watcher.LoadDevices());
        Assert.False(watcher.LoadDevices());
        watcher.Stop();

        Assert.Equal([true, false], states);
    }

    /// <summary>
    /// The history, whose first read (the start's, once its discovery has begun) returns only when
    /// the manager has heard the device answer that discovery (it listens after the manager): the
    /// order a busy machine gave the start now and then.
    /// </summary>
    private sealed class SlowHistory(DeviceStore store, BluetoothDiscoveryManager discovery) : DeviceStore
    {
        private bool _read;

        public List<MacAddress> GetAll()
        {
            if (!_read)
            {
                _read = true;
                var answered = new TaskCompletionSource();
                discovery.DiscoveryFinished += (_, _) => answered.TrySetResult();
                answered.Task.Wait(TimeSpan.FromSeconds(10));
            }
            return store.GetAll();
        }

        public bool Add(List<MacAddress> addresses) => store.Add(addresses);
        public bool Add(MacAddress address) => store.Add(address);
        public bool Add(byte[] address) => store.Add(address);
        public bool Remove(byte[] address) => store.Remove(address);
        public bool SetActive(byte[] address) => store.SetActive(address);
        public bool SetConnected(byte[] address) => store.SetConnected(address);
        public void ProcessDevicesRecord(byte[] address) => store.ProcessDevicesRecord(address);
        public void MarkAsRecent(byte[] address) => store.MarkAsRecent(address);
        public int GetDeviceCount() => store.GetDeviceCount();
        public List<MacAddress> GetReconnectCandidates() => store.GetReconnectCandidates();
    }

    /// <summary>The device as the USB port gives it: plugged in or not.</summary>
    private sealed class UsbPort : IHidProtobufDeviceFactory
    {
        public IHidDevice? Device { get; set; }

        public IHidDevice? CreateProtobufDevice() => Device;
    }

    public void Dispose()
    {
        _services?.Dispose();
        if (Directory.Exists(_folder))
        {
            Directory.Delete(_folder, true);
        }
    }
}
