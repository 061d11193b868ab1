/*
 * Sends typed request messages to a HID device and matches the device's input reports back to
 * them. The device comes from a factory, and each message type has a handler that turns requests
 * into raw messages and report payloads back into responses. SendAsync lets one request run at a
 * time and shares two pieces of state with the HidSharp receive callback: the key of the pending
 * command and the completion source its caller awaits. Reports that the handler marks as
 * broadcasts are raised as an event instead. A failed write triggers up to five reconnect attempts
 * and one retry of the write.
 */
using Zaltaria.NLogger;
using HidSharp;
using HidSharp.Reports;
using HidSharp.Reports.Input;
using STM32Communications.Hid.Interfaces;
using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Interfaces;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;

/// <summary>
/// Microbrailleur (CELL200) HID Device
/// </summary>
internal sealed class HidProtobufBroker : IProtobufMessageBroker
{
    #region Fields

    private IHidDevice? _hidDevice;
    private readonly IHidProtobufDeviceFactory _hidProtobufDeviceFactory;

    /// <summary>
    /// Replaced on every send and completed from the receive callback, so it only ever belongs to
    /// the latest request.
    /// </summary>
    private TaskCompletionSource<ProtobufMessageResponse>? _tcs;

    private HidDeviceInputReceiver? _receiver;
    private HidStream? _hidStream;
    /// <summary>
    /// Sized to the device's largest input report and reused for every read, so each report
    /// overwrites the previous one.
    /// </summary>
    private byte[]? _buffer;
    private bool _disposed;

    /// <summary>
    /// Key of the request awaiting a reply, or null when nothing is pending. The receive callback
    /// reads it to decide whether a report answers that request.
    /// </summary>
    private MessageKey? _currentCommand;

    public event EventHandler<BroadcastMessageEventArgs>? BroadcastMessageReceived;

    /// <summary>
    /// Capacity of one, so only one request is in flight and _tcs and _currentCommand are not
    /// overwritten mid-request.
    /// </summary>
    private readonly SemaphoreSlim _sendSemaphore = new(1, 1);
    private readonly Dictionary<MessageType, IMessageHandler> _messageServices = new();

    #endregion

    #region Constructors

    /// <summary>
    /// Initialize must run before ConnectDevice, because ConnectDevice opens the device that
    /// Initialize stored. If it found nothing, the broker is built anyway with IsValid false.
    /// </summary>
    public HidProtobufBroker(IHidProtobufDeviceFactory hidProtobufDeviceFactory, IEnumerable<IMessageHandler> messageServices)
    {
        _hidProtobufDeviceFactory = hidProtobufDeviceFactory;
        Initialize();

        foreach (var messageService in messageServices)
        {
            // TryAdd keeps the first handler registered for a message type and silently ignores
            // any later duplicates.
            _messageServices.TryAdd(messageService.GetMessageType(), messageService);
        }
        ConnectDevice();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets whether the device is connected
    /// </summary>
    public bool IsValid => _hidDevice != null;

    #endregion

    #region Public

    /// <summary>
    /// Sends a message to the device
    /// </summary>
    /// <param name="message">The message to send</param>
    public Task<ProtobufMessageResponse> SendAsync(ProtobufMessageRequest message)
    {
        return SendAsync(message, true);
    }

    /// <summary>
    /// Sends a message to the device
    /// </summary>
    /// <param name="message">The message to send</param>
    /// <param name="waitForResponse">Whether to wait for the device response</param>
    public async Task<ProtobufMessageResponse> SendAsync(ProtobufMessageRequest message, bool waitForResponse)
    {
        await _sendSemaphore.WaitAsync();

        try
        {
            // Created before any early return, so a stale completion from an earlier request
            // cannot complete this one.
            _tcs = new TaskCompletionSource<ProtobufMessageResponse>();
            var messageService = _messageServices.GetValueOrDefault(message.Type);
            if (messageService == null)
            {
                NLogger.Warn($"Message service not found for message type: {message.Type}");
                return new ProtobufMessageResponse() { Type = message.Type, IsSuccess = false };
            }
            var command = messageService.Serialize(message);
            if (command == null)
            {
                NLogger.Warn($"Failed to serialize message for message type: {message.Type}");
                return new ProtobufMessageResponse() { Type = message.Type, IsSuccess = false };
            }

            // The reply is matched against this key in OnCommandReceived. It is set before the
            // write, since the device may answer before the write returns, and cleared when the
            // write fails. Reports whose type differs from it are dropped unless the handler flags
            // them as broadcasts.
            _currentCommand = new MessageKey() { Type = message.Type, Id = command.Value.CommandID };
            if (!await WriteToDevice(command.Value, true))
            {
                _currentCommand = null;
                NLogger.Warn($"Failed to write message for message type: {message.Type}");
                return new ProtobufMessageResponse() { Type = message.Type, IsSuccess = false };
            }

            if (waitForResponse)
            {
                // The token cancels after message.Timeout, which lands in the
                // TaskCanceledException catch. An exception the callback sets on _tcs is rethrown
                // here and lands in the general catch. Both cases return a failed response.
                return await _tcs.Task.WaitAsync(new CancellationTokenSource(message.Timeout).Token);
            }
            else
            {
                // The reply is not awaited, but _currentCommand stays set, so a later matching
                // report still completes this _tcs unless another send has replaced it.
                return new ProtobufMessageResponse() { Type = message.Type, IsSuccess = true };
            }
        }
        catch (TaskCanceledException)
        {
            _currentCommand = null;
            NLogger.Warn($"Timeout for {message.Type}");
        }
        catch (Exception e)
        {
            _currentCommand = null;
            NLogger.Error("Error writing to device", e);
        }
        finally
        {
            // Runs on every path, including the early returns inside the try, so the next queued
            // send can proceed.
            _sendSemaphore.Release();
        }
        return new ProtobufMessageResponse() { Type = message.Type, IsSuccess = false };
    }

    /// <summary>
    /// Disposes the device
    /// </summary>
    public void Dispose()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Safe to call twice because of _disposed. Cancelling _tcs ends a SendAsync that is still
    /// awaiting a reply.
    /// </summary>
    protected void ReleaseResources(bool disposing)
    {
        if (_disposed)
        {
            return;
        }

        if (disposing)
        {
            _tcs?.TrySetCanceled();
            _hidStream?.Dispose();
            _sendSemaphore.Dispose();
            _receiver = null;
            _hidStream = null;
            _tcs = null;
        }
        _disposed = true;
    }

    #endregion

    #region Private

    private void ConnectDevice()
    {
        if (!IsValid)
        {
            NLogger.Warn("Cannot open stream, device is not valid");
            return;
        }

        // On failure _hidStream is left unopened, and WriteToDevice then reports every write as
        // failed.
        if (!_hidDevice!.TryOpen(out _hidStream))
        {
            NLogger.Error("Unable to open device");
            return;
        }

        // Get the report descriptor and create an HidDeviceInputReceiver.
        ReportDescriptor reportDescriptor = _hidDevice.GetReportDescriptor();

        _buffer = new byte[_hidDevice.GetMaxInputReportLength()];

        // HidDeviceInputReceivers must be started before you can receive reports
        // from them. Once started, you events stating when reports are received,
        // or if the device has been unplugged. You can start a receiver with a
        // a reference to a HidStream.
        _receiver = reportDescriptor.CreateHidDeviceInputReceiver();
        _receiver.Start(_hidStream);

        // OnDataReceived drains every queued report each time this event fires.
        _receiver.Received += OnDataReceived;
    }

    private async Task Reconnect()
    {
        NLogger.Warn("Trying to reconnect device");

        // Each attempt drops the old stream and device and asks the factory again. After each
        // failed attempt it waits 2000 ms, so five misses take about 10 seconds before giving up
        // silently.
        for (var i = 0; i < 5; i++)
        {
            _hidStream?.Dispose();
            _hidStream = null;
            _hidDevice = null;

            Initialize();

            if (IsValid)
            {
                ConnectDevice();
                NLogger.Info($"Device reconnected");
                break;
            }
            NLogger.Debug($"Device not found, next retry in 2000ms, [{i+1}|{5}]");
            await Task.Delay(2000);
        }
    }

    private void Initialize()
    {
        // A null device is stored too, which makes IsValid false instead of keeping the previous
        // device.
        var device = _hidProtobufDeviceFactory.CreateProtobufDevice();

        if (device is null)
        {
            NLogger.Warn("Unable to find device");
        }

        _hidDevice = device;
    }

    /// <summary>
    /// allowRetry is true only on the first call and false on the retry, so one send causes at most
    /// two writes and one reconnect cycle.
    /// </summary>
    private async Task<bool> WriteToDevice(ProtobufMessage message, bool allowRetry)
    {
        if (_hidStream == null)
        {
            NLogger.Warn("Device stream is null");
            return false;
        }

        try
        {
            var data = message.ToBuffer();

            NLogger.Debug($"Writing Protobuf Message: {message}");
            _hidStream?.Write(data);
            return true;
        }
        catch (Exception e)
        {
            if (allowRetry)
            {
                if(_disposed)
                {
                    NLogger.Warn("Device is disposed, cannot reconnect");
                    return false;
                }
                await Reconnect();
                // If the reconnect found no device, _hidStream is null and this retry returns
                // false right away.
                return await WriteToDevice(message, false);
            }
            else
            {
                NLogger.Error("Error writing to device", e);
                return false;
            }
        }
    }

    private void OnDataReceived(object? sender, EventArgs e)
    {
        if (_receiver == null || _buffer == null)
        {
            NLogger.Warn("Receiver or input buffer is null");
            return;
        }

        // Each successful read refills the shared buffer. Any invalid report returns from the
        // method, which also stops handling the rest of the reports queued for this event.
        while (_receiver?.TryRead(_buffer, 0, out Report report) == true)
        {
            // This 'report' is from the register report callback. If you haven't specified
            // a report ID, you can ignore it. You can read the Report ID, Report Type, and
            // Report Items, however, from the HidReport object.

            string message = BitConverter.ToString(_buffer).Replace('-', ' ');

            if (_buffer.Length < ProtobufMessage.HeaderSize)
            {
                NLogger.Warn("Invalid message received");
                return;
            }

            // Header layout is byte 0 group (not used further), byte 1 message type, byte 2
            // payload length.
            byte group = _buffer[0];
            byte messageTypeByte = _buffer[1];
            byte length = _buffer[2];

            // The length must be at least 1 and fit after the header. For example, with a 64-byte
            // buffer and an H-byte header, a length above 64 − H is rejected.
            if (length == 0 || length > _buffer.Length - ProtobufMessage.HeaderSize)
            {
                NLogger.Warn($"Invalid length received [{length}]");
                return;
            }

            if(!Enum.IsDefined(typeof(MessageType), messageTypeByte))
            {
                NLogger.Warn($"Invalid command received [{messageTypeByte}]");
                return;
            }

            byte[] data = new byte[length];

            // The payload is copied into its own array so the handler keeps it intact after the
            // next read overwrites _buffer.
            Array.Copy(_buffer, ProtobufMessage.HeaderSize, data, 0, length);

            OnCommandReceived((MessageType)messageTypeByte, data);
        }
    }

    private void OnCommandReceived(MessageType messageType, byte[] data)
    {
        var messageService = _messageServices.GetValueOrDefault(messageType);
        if (messageService == null)
        {
            NLogger.Warn($"Message service not found for message type: {messageType}");
            return;
        }
        // The handler gets the pending key (possibly null) so it can judge the payload against the
        // request, for example by its Id. Only the type is checked in this method.
        var message = messageService.Deserialize(data, _currentCommand);
        // Broadcasts are checked first and are delivered even while a request is pending, without
        // touching _currentCommand.
        if (message.ShouldBeBroadcasted && !message.Skiped)
        {
            NLogger.Debug($"Received broadcast message: {messageType}");
            BroadcastMessageReceived?.Invoke(this, new BroadcastMessageEventArgs(message));
            return;
        }
        if (messageType != _currentCommand?.Type)
        {
            NLogger.Debug($"Received unexpected message, skipping: {messageType}");
            return;
        }

        // A skipped reply leaves _currentCommand set, so the sender keeps waiting for a later
        // report of the same type.
        if (message.Skiped)
        {
            NLogger.Info($"Received {messageType} which was marked as skipped, skipping");
            return;
        }

        // Cleared before completing the task, so further reports of this type are treated as
        // unexpected.
        _currentCommand = null;
        if (message.IsSuccess)
        {
            _tcs?.TrySetResult(message);
            return;
        }

        // Surfaces in SendAsync as an exception and becomes a failed response there.
        _tcs?.TrySetException(message.Error ?? new Exception($"Error while sending {messageType}"));
    }

    #endregion
}
