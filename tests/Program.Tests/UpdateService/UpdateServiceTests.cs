extern alias UpdateServiceApp;
using System.Reflection;
using System.Text.Json;
using CommonLib.Helpers;
using CommonLib.Models.PipeMessages;
using CommonLib.Models.PipeMessages.Msi;
using CommonLib.Models.PipeMessages.Nvda;
using CommonLib.Utils;
using DeviceStandIn;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using STM32Communications.Hid.Interfaces;
using IAsyncMessageHandlerOfNvda = UpdateServiceApp::IAsyncMessageHandler<CommonLib.Models.PipeMessages.Nvda.NvdaUpdateMessage>;
using INvdaMessageSource = UpdateServiceApp::INvdaMessageSource;
using IUpdateListener = UpdateServiceApp::IUpdateListener;
using VersionRegistrySyncService = UpdateServiceApp::VersionRegistrySyncService;

namespace Program.Tests.UpdateService;

/// <summary>
/// The service as Program joins it, with a test listener in place of the named pipe (the pipe's
/// access rules can't be set on Linux) and the device stand-in in place of the USB device.
/// </summary>
public class UpdateServiceTests : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory("update-service").FullName;
    private readonly TestListener _listener = new();

    public void Dispose() => Directory.Delete(_folder, true);

    private IHost BuildService(BrailleDevice? device = null, INvdaMessageSource? nvdaSource = null)
    {
        HostApplicationBuilder builder = UpdateServiceApp::Program.CreateBuilder([]);
        builder.Services.AddSingleton<IUpdateListener>(_listener);
        builder.Services.AddSingleton<IHidProtobufDeviceFactory>(new BrailleDeviceFactory(device));
        if (nvdaSource != null)
            builder.Services.AddSingleton(nvdaSource);
        return builder.Build();
    }

    [Fact]
    public void AnMsiRequestReachesTheInstallerAndAnUninstallStopsTheListenerFirst()
    {
        using IHost host = BuildService();
        host.Services.GetRequiredService<VersionRegistrySyncService>();
        string msi = Path.Combine(_folder, "app.msi");

        _listener.Raise(new MsiMessage("app", MsiAction.Uninstall, msi, "1.0").ToIncomingMessage());
        Assert.Equal([1619], _listener.Results);
        Assert.False(_listener.Stopped);

        File.WriteAllText(msi, "");
        _listener.Raise(new MsiMessage("app", MsiAction.Uninstall, msi, "1.0").ToIncomingMessage());
        Assert.True(_listener.Stopped);
        // msiexec doesn't run here: -1 when it can't start, the opener's own code where the system hands it on.
        Assert.DoesNotContain(_listener.Results[1], new[] { 0, 1619 });
    }

    [Fact]
    public void AnNvdaRequestForAMissingUpdaterAnswers1619()
    {
        using IHost host = BuildService();
        host.Services.GetRequiredService<VersionRegistrySyncService>();

        // A message of a type the service doesn't know is logged; the service goes on to the next.
        _listener.Raise(new IncomingUpdateMessage { Type = "unknown", SerializedMessage = "{}" });
        _listener.Raise(new NvdaUpdateMessage { NvdaUpdatePath = Path.Combine(_folder, "nvda_update.exe") }.ToIncomingMessage());
        Assert.Equal([1619], _listener.Results);
    }

    [Theory]
    [InlineData(NvdaErrors.NONE, 0)]
    [InlineData(NvdaErrors.NvdaInstallFailed, -1)]
    public async Task TheNvdaUpdateSucceedsOnlyWhenTheUpdaterFinalisesWithoutError(NvdaErrors error, int expected)
    {
        // The updater runs until the test's message source has handed on its last message.
        string released = Path.Combine(_folder, "released");
        string updater = Path.Combine(_folder, "nvda_update");
        File.WriteAllText(updater, $"#!/bin/sh\nwhile [ ! -e '{released}' ]; do sleep 0.05; done\n");
        File.SetUnixFileMode(updater, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var source = new TestNvdaSource(new NvdaMessage { MessageType = NvdaMessageType.UPDATE_FINALISED, ErrorCode = error }, released);
        using IHost host = BuildService(nvdaSource: source);

        await host.Services.GetRequiredService<IAsyncMessageHandlerOfNvda>()
            .HandleAsync(new NvdaUpdateMessage { NvdaUpdatePath = updater, UpdateLogPath = _folder });

        Assert.Equal([expected], _listener.Results);
        Assert.True(source.Disconnected);
    }

    [Fact]
    public void PipeLinesAreReadAsTheServiceReadsThem()
    {
        MsiMessage msi = JsonHelper.SafeDeserialize("{\"AppId\":\"app\",\"Version\":\"\",\"Action\":5,\"MsiPath\":\"C:\\\\app 1.0.msi\"}",
            UpdateServiceApp::MsiJsonContext.Default.MsiMessage)!;
        Assert.True(msi.IsValid());
        Assert.Equal(("app", MsiAction.Upgrade, @"C:\app 1.0.msi"), (msi.AppId, msi.Action, msi.MsiPath));
        // No version to replace in the path: the repair lookup gives up before the registry.
        Assert.Equal("", UpdateServiceApp::MsiMessageExtensions.GetMsiPathForInstalledVersion(msi));

        NvdaMessage nvda = JsonSerializer.Deserialize<NvdaMessage>("{\"MessageType\":\"UPDATE_FINALISED\",\"Message\":\"done\",\"ErrorCode\":0}",
            UpdateServiceApp::JsonOptionsProvider.Default().GetOptions())!;
        Assert.Equal((NvdaMessageType.UPDATE_FINALISED, NvdaErrors.NONE), (nvda.MessageType, nvda.ErrorCode));
    }

    [Fact]
    public void ProductCodesArePackedAsTheInstallerNamesItsKeys()
    {
        Assert.Equal("8EC4CC9CF3ED6144D86227EC7FF02F7E", WindowsApi.GetPackedGuid("{C9CC4CE8-DE3F-4416-8D26-72CEF70FF2E7}"));
    }

    private sealed class TestListener : IUpdateListener
    {
        public event EventHandler<IncomingUpdateMessage>? IncomingUpdate;
        public List<int> Results { get; } = [];
        public bool Stopped { get; private set; }
        public TaskCompletionSource Started { get; } = new();

        public void Raise(IncomingUpdateMessage message) => IncomingUpdate?.Invoke(this, message);
        public void Start(CancellationToken cancellationToken) => Started.TrySetResult();
        public void Stop() => Stopped = true;
        public void SendResult(int result) => Results.Add(result);
    }

    private sealed class TestNvdaSource(NvdaMessage message, string released) : INvdaMessageSource
    {
        public event EventHandler<NvdaMessage>? NvdaMessageReceived;
        public bool Disconnected { get; private set; }

        public Task ReadNvdaAsync(CancellationToken token = default)
        {
            NvdaMessageReceived?.Invoke(this, message);
            File.WriteAllText(released, "");
            return Task.CompletedTask;
        }

        public void Disconnect() => Disconnected = true;
    }

    /// <summary>
    /// The model is read from the device; only "Firm.Model" is kept, and then written to the registry
    /// (Windows only: here the write fails and the service stops).
    /// </summary>
    [Collection(nameof(Program.Tests.STM32Communications.DeviceLinkTests))]
    public class DeviceModel : IDisposable
    {
        private readonly UpdateServiceTests _service = new();

        public void Dispose() => _service.Dispose();

        [Theory]
        [InlineData("BA.M25556", "BA.M")]
        [InlineData("CELL200", "")]
        public async Task TheDeviceModelIsKeptAsFirmDotModel(string model, string kept)
        {
            var device = new BrailleDevice { ModelName = model, BoardRevision = "B", StmFirmware = new Version(1, 2, 3, 4) };
            using IHost host = _service.BuildService(device);
            var sync = host.Services.GetRequiredService<VersionRegistrySyncService>();

            await sync.StartAsync(CancellationToken.None);
            await sync.ExecuteTask!;

            Assert.Equal(kept, typeof(VersionRegistrySyncService).GetField("_deviceModel", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(sync));
            if (kept == "")
                await _service._listener.Started.Task;
        }
    }
}
