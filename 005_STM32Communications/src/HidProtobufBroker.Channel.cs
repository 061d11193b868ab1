using System;
using HidSharp;
using HidSharp.Reports;
using HidSharp.Reports.Input;
using Zaltaria.NLogger;
using STM32Communications.Hid.Interfaces;
using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Interfaces;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Provides functionality to send and receive Protobuf messages to and from a HID device.
/// </summary>
/// <remarks>This broker is intended for scenarios where applications need to communicate with
/// devices or systems using Protobuf-encoded messages over the HID protocol. It manages the lifecycle of the
/// underlying device connection and supports asynchronous message exchange, correlating responses to requests based
/// on message type. Sending is serialized so only one request waits for a response at a time. The broker must be
/// properly disposed when no longer needed to release system resources.</remarks>
/// <seealso cref="IProtobufMessageBroker"/>
internal sealed class HidProtobufBroker : IProtobufMessageBroker, IDisposable
{
    /// <summary>
    /// Represents an event that provides notifications when a new broadcast message is received.
    /// </summary>
    public event EventHandler<BroadcastMessageEventArgs>? BroadcastMessageReceived;


    private readonly IHidDevice? HidDevice;
    private TaskCompletionSource<ProtobufMessageResponse>? TcsFromSendOperation;
    private HidDeviceInputReceiver? HidInputReceiver;
    private HidStream? MyHidStream;
    private byte[]? InBuffer;
    private bool disposedValue;


    private readonly Dictionary<MessageType, IProtobufHidChannel> ExpectedResponseTypes = [];
    private readonly SemaphoreSlim SendAsyncLock = new(1, 1);
    /// <summary>
    /// The type of the message that we are waiting for a response.
    /// </summary>
    private PendingRequest? ReceivingForMessageType;

    /// <summary>
    /// Initializes a new instance of the <see cref="HidProtobufBroker"/> class.
    /// </summary>
    /// <param name="factory">Factory used to discover and create the HID device for Protobuf communication.</param>
    /// <param name="expectedResponseTypes">The initialized expected response types.</param>
    public HidProtobufBroker(IHidProtobufDeviceFactory factory, IEnumerable<IProtobufHidChannel> expectedResponseTypes)
    {
        var device = factory.CreateProtobufDevice();
        if (device is null)
        {
            NLogger.Warn(nameof(HidProtobufBroker));
        }
        // A null device is still stored, so IsValid is false, initialization returns early and
        // every send fails because no stream is open.
        HidDevice = device;
        foreach (var expected in expectedResponseTypes)
        {
            // With duplicate message types, the first channel is kept and later ones are ignored.
            ExpectedResponseTypes.TryAdd(expected.GetMessageType(), expected);
        }
        InitializeHidDevice();
    }

    /// <inheritdoc/>
    public bool IsValid => HidDevice != null;

    ///<inheritdoc/>
    public async Task<ProtobufMessageResponse> SendAsync(ProtobufMessageRequest request)
    {
        // By default the call waits for the matching reply.
        return await SendAsync(request, true);
    }

    ///<inheritdoc/>
    public async Task<ProtobufMessageResponse> SendAsync(ProtobufMessageRequest request, bool receiveExpectedResponse)
    {
        await SendAsyncLock.WaitAsync();
        // A fresh completion source per call, created only after taking the lock, ensures a reply
        // completes only the current request.
        TcsFromSendOperation = new TaskCompletionSource<ProtobufMessageResponse>();
        try
        {
            var expectedResponse = ExpectedResponseTypes.GetValueOrDefault(request.Type);
            if (expectedResponse == null)
            {
                NLogger.Warn($"No expected response set for {request.Type}");
                return new ProtobufMessageResponse { Type = request.Type, IsSuccess = false };
            }

            var message = expectedResponse.SendRequest(request);
            if (message == null)
            {
                NLogger.Warn($"Was not able to create a message for {request.Type}");
                return new ProtobufMessageResponse { Type = request.Type, IsSuccess = false };
            }

            // The pending type is what OnMessageReceived matches replies against, and it is also
            // handed to the channel's ExchangeRaw.
            ReceivingForMessageType = new() { MessageType = request.Type, CommandId = message.Value.CommandID };
            if (!WriteToDevice(message.Value))
            {
                ReceivingForMessageType = null;
                NLogger.Warn($"Was not able to send message for {request.Type}");
                return new ProtobufMessageResponse { Type = request.Type, IsSuccess = false };
            }

            if (receiveExpectedResponse)
            {
                // When request.Timeout elapses the wait is canceled, and the TaskCanceledException
                // handler below logs a timeout and returns a failed response.
                return await TcsFromSendOperation.Task.WaitAsync(new CancellationTokenSource(request.Timeout).Token);
            }

            // Without waiting, success means only that the write to the stream did not throw.
            return new ProtobufMessageResponse { Type = request.Type, IsSuccess = true };
        }
        catch (TaskCanceledException)
        {
            // Clearing the pending request makes OnMessageReceived ignore a late reply, because no
            // received type equals a null MessageType.
            ReceivingForMessageType = null;
            NLogger.Warn($"Send message timed out for message of type {request.Type}");
        }
        catch (Exception e)
        {
            ReceivingForMessageType = null;
            NLogger.Error(nameof(SendAsync), e);
        }
        finally
        {
            // Every early return above is inside the try, so this release runs on each path and
            // lets the next sender in.
            SendAsyncLock.Release();
        }
        return new ProtobufMessageResponse { Type = request.Type, IsSuccess = false };
    }
    #region Dispose

    /// <summary>
    /// Releases the unmanaged resources used by the object and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    protected void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                // Canceling wakes a sender still waiting for a reply.
                TcsFromSendOperation?.TrySetCanceled();
                MyHidStream?.Dispose();
                SendAsyncLock.Dispose();

                HidInputReceiver = null;
                MyHidStream = null;
                TcsFromSendOperation = null;
            }
            disposedValue = true;
        }
    }

    public void Dispose()
    {
        // Ne changez pas ce code. Placez le code de nettoyage dans la méthode 'Dispose(bool disposing)'
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
    #endregion

    #region Initialization
    private void InitializeHidDevice()
    {
        if (!IsValid)
        {
            NLogger.Warn($"Can't open device, Protobuf Device is null");
            return;
        }
        // If opening fails, MyHidStream stays null and no receiver is started, so no input is ever
        // read.
        if (!HidDevice!.TryOpen(out MyHidStream))
        {
            NLogger.Error($"Can't open device", null);
            return;
        }

        var reportDescriptor = HidDevice!.GetReportDescriptor();
        // Sizing the buffer to the largest input report lets one TryRead hold any report.
        InBuffer = new byte[HidDevice.GetMaxInputReportLength()];
        HidInputReceiver = reportDescriptor.CreateHidDeviceInputReceiver();
        HidInputReceiver.Start(MyHidStream);
        HidInputReceiver.Received += OnDataReceived;
    }

    private bool WriteToDevice(ProtobufMessage message)
    {
        if (MyHidStream == null)
        {
            NLogger.Warn($"Can't open device, MyHidStream is null");
            return false;
        }

        try
        {
            var buffer = message.ToBuffer();

            NLogger.Debug($"Sending buffer {message}");
            MyHidStream?.Write(buffer);

            return true;
        }
        catch (Exception ex)
        {
            NLogger.Error("Failed to send buffer.", ex);
            return false;
        }
    }

    private void OnDataReceived(object? sender, EventArgs e)
    {
        if (HidInputReceiver == null || InBuffer == null)
        {
            NLogger.Warn("Ignoring HID data, HidInputReceiver is null");
            return;
        }

        // Read all available reports from the device
        while (HidInputReceiver.TryRead(InBuffer, 0, out Report _))
        {
            if (InBuffer.Length < 3)
            {
                NLogger.Warn("Received HID data with invalid length");
                return;
            }

            //first byte is report ID so we start after
            byte type = InBuffer[1];
            byte size = InBuffer[2];

            // The payload starts at byte 3, so its length must be 1 to Length - 3; a 64-byte
            // buffer accepts sizes 1 to 61.
            if (size == 0 || size > InBuffer.Length - 3)
            {
                NLogger.Warn($"Received message with invalid size in original data {size}");
                return;
            }

            if (!Enum.IsDefined(typeof(MessageType), type))
            {
                //some unknown protobuf answer
                NLogger.Warn($"Received message of unknown type {type}");
                return;
            }

            // The payload is copied so the channel keeps its own data while InBuffer is
            // overwritten by the next read.
            byte[] data = new byte[size];
            Array.Copy(InBuffer, 3, data, 0, size);

            // Process response
            OnMessageReceived((MessageType) type, data);
        }
    }

    private void OnMessageReceived(MessageType receivedMessageType, byte[] data)
    {
        var expectedResponseType = ExpectedResponseTypes.GetValueOrDefault(receivedMessageType);
        if (expectedResponseType == null)
        {
            NLogger.Warn($"Message is not handled by broker: {receivedMessageType}");
            return;
        }
        var response = expectedResponseType.ExchangeRaw(data, ReceivingForMessageType);

        // Broadcast messages go only to listeners and never complete a pending request.
        if (response.ShouldBeBroadcasted && !response.Skiped)
        {
            NLogger.Debug($"Broadasting type {receivedMessageType}");
            BroadcastMessageReceived?.Invoke(this, new BroadcastMessageEventArgs(response));
        }
        else
        {
            if (receivedMessageType != ReceivingForMessageType?.MessageType)
            {
                NLogger.Debug($"Ignoring message that is not awaited: {receivedMessageType}");
                return;
            }

            // A skipped reply of the awaited type leaves the request pending until a later reply
            // of that type or the timeout.
            if (response.Skiped)
            {
                NLogger.Info($"Ignoring skipped message {receivedMessageType} action required implemented by {expectedResponseType.GetType().Name}");
                return;
            }

            // Cleared before completing, so further messages of the same type are not taken as
            // this reply.
            ReceivingForMessageType = null;

            if (response.IsSuccess)
            {
                TcsFromSendOperation?.TrySetResult(response);
            }
            else
            {
                // The exception surfaces in the awaiting SendAsync, where the general handler logs
                // it and returns a failed response.
                TcsFromSendOperation?.TrySetException(response.Error ?? new Exception($"Error occured, no more details for {receivedMessageType}"));
            }
        }
    }
    #endregion
}
