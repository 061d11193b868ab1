using System.Reflection;
using DeviceStandIn;
using Google.Protobuf;
using Microsoft.Extensions.DependencyInjection;
using STM32Communications;
using STM32Communications.DI;
using STM32Communications.Extensions;
using STM32Communications.Hid.Interfaces;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Events;
using STM32Communications.HidInterface.Interfaces;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;
using STM32Communications.KeyCode;
using STM32Communications.STM32.Interfaces;

namespace Program.Tests.STM32Communications;

/// <summary>
/// The device link as the programs join it (RegisterSTM32CommunicationsLibServices), with the
/// device stand-in handed out in place of the USB device. The requests keep the code's own
/// timeouts (3 s for a serial number), so these tests run alone, after the others.
/// </summary>
[Collection(nameof(DeviceLinkTests))]
public class DeviceLinkTests
{
    private static readonly byte[] Laptop = [0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F];

    private static BrailleDevice NewDevice() => new()
    {
        ModelName = "CELL200",
        BoardRevision = "B",
        StmFirmware = new Version(1, 2, 3, 4),
        NrfFirmware = new Version(2, 0, 1, 0),
        StmSerialNumber = "STM-0042",
        NrfSerialNumber = "NRF-0042",
    };

    private static ServiceProvider Connect(BrailleDevice? device) => new ServiceCollection()
        .RegisterSTM32CommunicationsLibServices()
        .AddSingleton<IHidProtobufDeviceFactory>(new BrailleDeviceFactory(device))
        .BuildServiceProvider();

    [Fact]
    public async Task VersionInfoComesFromTheDeviceAndIsCachedForFifteenSeconds()
    {
        BrailleDevice device = NewDevice();
        using ServiceProvider services = Connect(device);
        ISTM32Manager manager = services.GetRequiredService<ISTM32Manager>();

        var stm = await manager.GetSTMVersionInfoAsync();
        Assert.Equal(new Version(1, 2, 3, 4), stm.ToVersion());
        Assert.Equal("CELL200", stm.ToModelName());
        Assert.Equal("B", stm.HardwareVersion.BoardRevision);
        Assert.Equal(new Version(2, 0, 1, 0), (await manager.GetNRFVersionInfoAsync()).ToVersion());

        device.StmFirmware = new Version(1, 3, 0, 0);
        Assert.Equal(new Version(1, 2, 3, 4), (await manager.GetSTMVersionInfoAsync()).ToVersion());

        // Age the cached entry past its fifteen seconds: the next call asks the device again.
        object cache = manager.GetType().GetField("versionInfo", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(manager)!;
        cache.GetType().GetField("updatedAtUtc", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(cache, DateTime.UtcNow.AddSeconds(-16));
        Assert.Equal(new Version(1, 3, 0, 0), (await manager.GetSTMVersionInfoAsync()).ToVersion());
    }

    [Fact]
    public async Task SerialNumbersComeFromTheDevice()
    {
        using ServiceProvider services = Connect(NewDevice());

        Assert.Equal("STM-0042", await services.GetRequiredService<ISTM32Manager>().GetStmSerialNumberInfoAsync());
        Assert.Equal("NRF-0042", await services.GetRequiredService<IHidProtobuf>().RequestNrfSerialNumberAsync());
    }

    [Fact]
    public async Task ModifierKeysAreSetOnTheDeviceAndReadBack()
    {
        BrailleDevice device = NewDevice();
        using ServiceProvider services = Connect(device);
        ISTM32Manager manager = services.GetRequiredService<ISTM32Manager>();

        Assert.False(await manager.GetModifierKeysStatusAsync());
        await manager.SetModifierKeysAsync(true);

        Assert.True(device.ModifierKeysEnabled);
        Assert.True(await manager.GetModifierKeysStatusAsync());
    }

    [Fact]
    public async Task SystemEventsReachTheDevice()
    {
        BrailleDevice device = NewDevice();
        using ServiceProvider services = Connect(device);
        ISTM32Manager manager = services.GetRequiredService<ISTM32Manager>();

        await manager.SendLockSystemEventAsync();
        await manager.SendShutdownSystemEventAsync();

        Assert.Equal([SystemEvents.SYSTEM_LOCK, SystemEvents.SYSTEM_OFF], device.SystemEvents);
    }

    [Fact]
    public async Task BrailleTablesAreUploadedInChunks()
    {
        BrailleDevice device = NewDevice();
        using ServiceProvider services = Connect(device);
        byte[] table = new BrailleToKeyCode().brlToQwerty;
        // A table over every chord of eight dots takes several chunks.
        byte[] full = Enumerable.Range(0, 256).Select(i => (byte)(i == 0 ? 0 : i % 0x7F + 1)).ToArray();

        await services.GetRequiredService<ISTM32Manager>().UpdateSTMBraille2QwertyAsync(table, full);

        Assert.Equal(table, device.BrailleToQwerty);
        Assert.Equal(full, device.FnBrailleToQwerty);
    }

    [Fact]
    public async Task ConnectingAHostPairsItWithABroadcastAndAHostOutOfRangeFails()
    {
        BrailleDevice device = NewDevice();
        device.HostsInRange[Convert.ToHexString(Laptop)] = "Laptop";
        using ServiceProvider services = Connect(device);
        IBluetoothHidProtobuf bluetooth = services.GetRequiredService<IBluetoothHidProtobuf>();
        var broadcast = new TaskCompletionSource<NRFBLEConnectionMessageEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
        bluetooth.BroadcastMessageReceived += (_, e) => broadcast.TrySetResult(e);

        var host = await bluetooth.ConnectDeviceAsync(Laptop);

        Assert.Equal("Laptop", host.Name);
        Assert.Equal(Laptop, (byte[])host.MacAddress);
        Assert.Equal(1u, host.Id);
        var paired = await broadcast.Task.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal(NRFBleConnCommands.PAIRING_SUCCESSFUL, paired.Message.CommandID);
        Assert.Equal("0A:0B:0C:0D:0E:0F", paired.Message.MacAddressString);
        Assert.False(paired.IsError);
        Assert.Null(await bluetooth.ConnectDeviceAsync([1, 2, 3, 4, 5, 6]));

        // A request's Id goes on the wire with its command and MAC address.
        object handler = Activator.CreateInstance(typeof(IBluetoothHidProtobuf).Assembly.GetType("NrfBleConnectionHandler")!, true)!;
        var request = new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, new NRFBleConn { CommandID = (uint)NRFBleConnCommands.ACTIVATE_CONN, MacAddress = ByteString.CopyFrom(Laptop), Id = 1 });
        var sent = (ProtobufMessage)handler.GetType().GetMethod("Process")!.Invoke(handler, [request])!;
        Assert.Equal(1u, NRFBleConn.Parser.ParseFrom(sent.Data, 0, sent.DataLength).Id);
    }

    [Fact]
    public async Task FirmwareImageGoesThroughSmpWithProgress()
    {
        BrailleDevice device = NewDevice();
        using ServiceProvider services = Connect(device);
        byte[] image = new byte[1300];
        new Random(5).NextBytes(image);
        string file = Path.Combine(Path.GetTempPath(), $"nrf-{Guid.NewGuid():N}.bin");
        File.WriteAllBytes(file, image);
        using var smp = new SMPManager(services.GetRequiredService<IHidProtobuf>());
        var progress = new List<double>();
        smp.ProgressCallback += (_, percent) => progress.Add(percent);
        var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        smp.UpdateNRF52(file, done);

        Assert.True(await done.Task.WaitAsync(TimeSpan.FromSeconds(20)));
        Assert.Equal(image, device.NrfImage);
        Assert.Equal([512 * 100.0 / 1300, 1024 * 100.0 / 1300, 100.0], progress);

        // A second update through the same manager reports its progress from the start again.
        progress.Clear();
        var again = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        smp.UpdateNRF52(file, again);
        Assert.True(await again.Task.WaitAsync(TimeSpan.FromSeconds(20)));
        File.Delete(file);
        Assert.Equal([512 * 100.0 / 1300, 1024 * 100.0 / 1300, 100.0], progress);
    }

    [Fact]
    public async Task WithoutADeviceTheLinkIsInvalidAndCallsGiveDefaults()
    {
        using ServiceProvider services = Connect(null);
        ISTM32Manager manager = services.GetRequiredService<ISTM32Manager>();

        Assert.False(services.GetRequiredService<IBluetoothHidProtobuf>().IsValid);
        Assert.Null(await manager.GetSTMVersionInfoAsync());
        Assert.Equal("", await manager.GetStmSerialNumberInfoAsync());
        Assert.Null(await manager.GetModifierKeysStatusAsync());
    }

    [Fact]
    public async Task ARequestTheDeviceLeavesUnansweredTimesOutAndTheLinkGoesOn()
    {
        using ServiceProvider services = Connect(NewDevice());
        IProtobufMessageBroker broker = services.GetRequiredService<IProtobufMessageBroker>();
        // The device never answers table chunks (HidProtobuf sends them without waiting).
        var chunk = new STMBraille2Qwerty.STMBraille2Qwerty { Map = ByteString.CopyFrom(0x04) };

        var response = await broker.SendAsync(new ProtobufMessageRequest(MessageType.STM_BRAILLE_2_QWERTY, chunk, TimeSpan.FromMilliseconds(200)), true);

        Assert.False(response.IsSuccess);
        Assert.Equal("STM-0042", await services.GetRequiredService<ISTM32Manager>().GetStmSerialNumberInfoAsync());

        // Unplugged and plugged in again: the write to the old stream fails, the link reopens the device.
        ((IDisposable)broker.GetType().GetField("_hidStream", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(broker)!).Dispose();
        Assert.Equal("STM-0042", await services.GetRequiredService<ISTM32Manager>().GetStmSerialNumberInfoAsync());
    }
}

[CollectionDefinition(nameof(DeviceLinkTests), DisableParallelization = true)]
public class DeviceLinkCollection;
