/*
 * Hosted service that, on start, reads the device version through the STM32 manager, takes a
 * letters-dot-letters prefix from its model name and writes it to a machine-wide configuration
 * registry value. It watches that value and writes the stored model back whenever the value
 * changes to something else. It then starts the update listener on a background task. Messages the
 * listener raises through IncomingUpdate are sent to a handler chosen by the message's Type
 * string, using the token captured in ExecuteAsync.
 */
using System.Diagnostics;
using CommonLib.Helpers;
using CommonLib.Models.PipeMessages;
using CommonLib.Models.PipeMessages.Msi;
using CommonLib.Models.PipeMessages.Nvda;
using Zaltaria.NLogger;
using Microsoft.Extensions.Hosting;
using Microsoft.Win32;
using STM32Communications.Extensions;
using STM32Communications.STM32.Interfaces;
using System.Security.Principal;
using System.Text.RegularExpressions;

[System.Runtime.Versioning.SupportedOSPlatform("windows")]
public sealed class VersionRegistrySyncService : BackgroundService
{
    private readonly IUpdateListener _pipeServerService;
    private readonly IServiceHandlerResolver _handlerResolver;
    private readonly ISTM32Manager _stm32Manager;
    /// <summary>
    /// Captured in ExecuteAsync because the event handler gets no token of its own and passes this
    /// one to every message handler.
    /// </summary>
    private CancellationToken _stoppingToken;
    /// <summary>
    /// Stays null unless WriteDeviceModelAsync reaches the point of writing the value.
    /// </summary>
    private RegistryEventWatcher? _registryWatcher;
    /// <summary>
    /// Holds only the matched prefix: for "BA.M25556" the pattern below matches "BA.M". It stays
    /// empty if the model could not be read or matched.
    /// </summary>
    private string _deviceModel= string.Empty;

    public VersionRegistrySyncService(
        IServiceHandlerResolver handlerResolver,
        IUpdateListener pipeServerService,
        ISTM32Manager stm32Manager)
    {
        _handlerResolver = handlerResolver;
        _pipeServerService = pipeServerService;
        _stm32Manager = stm32Manager;
        // Subscribed here, but no messages arrive until ExecuteAsync starts the listener.
        _pipeServerService.IncomingUpdate += OnMessageReceived;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _stoppingToken = stoppingToken;

        try
        {
            var processPath = Process.GetCurrentProcess().MainModule!.FileName;
            var version = FileVersionInfo.GetVersionInfo(processPath).FileVersion;

            // Awaited before the listener starts. If it throws, the catch below stops the service
            // and the listener is never started.
            await WriteDeviceModelAsync();

            NLogger.Info($"UpDateService, version: {version}, Date: {DateTime.Now}");

            // Not awaited, so ExecuteAsync returns at once, and exceptions thrown inside Start do
            // not reach the catch blocks below.
            _ = Task.Run(() => _pipeServerService.Start(stoppingToken), stoppingToken);
        }
        catch (OperationCanceledException)
        {
            NLogger.Info("Task canceled.");
        }
        catch (Exception ex)
        {
            NLogger.Error("UpdateConsumerService got unhandled exception.", ex);
            // Goes through the override below, so a watcher created before the failure is
            // disposed.
            await StopAsync(stoppingToken);
        }
    }

    public override Task StopAsync(CancellationToken cancellationToken)
    {
        NLogger.Info("UpdateNvdaAvailabilityWorker execute stop async function.");
        // Null-conditional because the watcher exists only after a successful model write.
        _registryWatcher?.Dispose();
        return base.StopAsync(cancellationToken);
    }

#pragma warning disable VSTHRD100
    /// <summary>
    /// An unknown message type, or a payload that deserializes to null, is logged as an error.
    /// </summary>
    private async void OnMessageReceived(object? sender, IncomingUpdateMessage message)
#pragma warning restore VSTHRD100
    {
        // Because the method is async void, every failure, including a throwing handler, must be
        // caught here. Nothing is passed back to the listener that raised the event.
        try
        {
            switch (message.Type)
            {
                case "msi":
                {
                    var msiMessage = message.Deserialize<MsiMessage>(MsiJsonContext.Default.MsiMessage) 
                                     ?? throw new InvalidOperationException("Failed to deserialize store message.");
                    // The handler is resolved again for each message, keyed by the deserialized
                    // message type.
                    await _handlerResolver.GetHandler<MsiMessage>().HandleAsync(msiMessage, _stoppingToken);
                    break;
                }
                case "nvda":
                {
                    var nvdaMessage = message.Deserialize<NvdaUpdateMessage>(NvdaUpdateJsonContext.GetInstance().GetNvdaUpdateMessageTypeInfo())
                                      ?? throw new InvalidOperationException("Failed to deserialize product message.");
                    await _handlerResolver.GetHandler<NvdaUpdateMessage>().HandleAsync(nvdaMessage, _stoppingToken);
                    break;
                }
                default:
                    throw new InvalidOperationException($"Unknown message type: {message.Type}");
            }
        }
        catch (Exception ex)
        {
            NLogger.Error("Failed to handle incoming update message.", ex);
        }
    }

    private async Task WriteDeviceModelAsync()
    {
        var versionModel = await _stm32Manager.GetSTMVersionInfoAsync();
        var modelName = versionModel.ToModelName();

        if (string.IsNullOrEmpty(modelName))
        {
             NLogger.Error("model is null.");
            return;
        }
        // The match is anchored at the start only, so trailing digits or text after the second run
        // of letters are dropped.
        var match = Regex.Match(modelName, @"^[A-Za-z]+\.[A-Za-z]+");

        if (!match.Success)
        {
            NLogger.Error($"modelname {modelName} dose not contain format Firm.Model like BA.M25556");
            return;
        }

        _deviceModel = match.Value;

        // Opens the key for writing, or creates it if it does not exist yet.
        using var key = Registry.LocalMachine.OpenSubKey(MsiConstants.ConfigurationSubKeyName, writable: true) 
                        ?? Registry.LocalMachine.CreateSubKey(MsiConstants.ConfigurationSubKeyName);

        key.SetValue("UpdateServiceModel", _deviceModel);

        // Watches the value just written, so later writes by anyone raise ValueChanged.
        _registryWatcher = new RegistryEventWatcher(key, "UpdateServiceModel");

#pragma warning disable VSTHRD101
        _registryWatcher.ValueChanged += DeviceModel_ValueChanged;
#pragma warning restore VSTHRD101
    }

    private void DeviceModel_ValueChanged(object obj)
    {
        var valueString = obj.ToString();
        // A null or empty value is ignored, and nothing is written back.
        if (string.IsNullOrEmpty(valueString))
            return;
        // The comparison ignores case, so a change of case alone is left in place. Writing
        // _deviceModel back raises ValueChanged again, but that value then matches and nothing
        // further is written.
        if (!valueString.Equals(_deviceModel, StringComparison.OrdinalIgnoreCase))
        {
            // Opens a fresh handle. If the subkey no longer exists, key is null and nothing is
            // written.
            using var key = Registry.LocalMachine.OpenSubKey(MsiConstants.ConfigurationSubKeyName, writable: true);
            key?.SetValue("UpdateServiceModel", _deviceModel);
        }

    }
    
}
