/*
 * Uploads a firmware image to an nRF52 over HID. It loads a binary file and sends PREPARE_NRF;
 * once the device answers NRF_READY, it sends the image as SMP upload messages, each split into
 * packets and sent as SMP_DATA_PACKET commands. Incoming SMP_DATA_PACKET bytes go to an SMPFrame.
 * Each completed frame is decoded, and its offset picks the next chunk and updates progress. A
 * confirmation token completes the caller's task with true. Errors and timeouts first restart the
 * upload from offset zero, then reset the device and complete the task with false. HID events and
 * timer callbacks share the same state under one lock.
 */
using System.Threading.Tasks;
using Zaltaria.NLogger;
using PeterO.Cbor;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Events;
using STM32Communications.HidInterface.Interfaces;
using STM32Communications.SMP;
using System;
using System.IO;
using System.Timers;
using Timer = System.Timers.Timer;

namespace STM32Communications;

public class SMPManager : IDisposable
{
    private static readonly string DEBUG_TAG = StringTable.GetString2(-1804186645);

    private readonly SMPFrame _frame;
    private readonly IHidProtobuf _hidProtobuf;
    /// <summary>
    /// Serializes HID event handling and timer callbacks. Monitor locks are reentrant, so
    /// HandleSuccess can relock while ProcessData is already inside it.
    /// </summary>
    private readonly object _lock;
    private Timer? _responseTimeoutTimer;
    private Timer? _totalTimeoutTimer;
    private TaskCompletionSource<bool>? _updateTCS;
    private byte[]? _binFileData;
    /// <summary>
    /// Assigned to each outgoing message header and incremented. As a byte it wraps from 255 back
    /// to 0.
    /// </summary>
    private byte _sequence;
    private bool _inNRFUpdateMode;
    /// <summary>
    /// Set after the first error during an update, so only one restart is attempted before the
    /// update is given up.
    /// </summary>
    private bool _abortRequested;
    private int _offset;
    /// <summary>
    /// Highest progress reported so far, which keeps the reported percentage from going down when a
    /// lower offset arrives.
    /// </summary>
    private double _currentProgressPercentage;
    private SMPState _currentState;

    public event EventHandler<double>? ProgressCallback;

    public SMPManager(IHidProtobuf hidProtobuf)
    {
        _hidProtobuf = hidProtobuf;

        NLogger.Debug("SMPManager()", DEBUG_TAG);

        _frame = new SMPFrame();
        _frame.FrameError += OnFrameError;
        _frame.FrameReady += OnFrameReady;

        _lock = new object();

        SetupTimers();
        _hidProtobuf.NRFUpdateMessageReceived += OnNRFUpdateMessageReceived;
    }
    private void OnNRFUpdateMessageReceived(object sender, NRFUpdateMessageEventArgs e)
    {
        lock (_lock)
        {
            if (e.IsError)
            {
                HandleError(e.Error?.Message ?? "NRFUpdateMessageEventArgs error is null");
                return;
            }

            switch (e.Message.CommandID)
            {
                case NRFUpdateCommands.NRF_READY:
                    HandleNRFReady();
                    break;
                case NRFUpdateCommands.CONFIRMATION_TOKEN:
                    // A token that arrives outside update mode is ignored, so the caller's task is
                    // completed only for an update in progress.
                    if (_inNRFUpdateMode)
                    {
                        FinalizeNRFUpdate();
                        _updateTCS?.SetResult(true);
                    }
                    break;
                case NRFUpdateCommands.SMP_DATA_PACKET:
                    ProcessData(e.Message.Data);
                    break;
            }
        }
    }

    /// <summary>
    /// Only starts the exchange. The task passed in is completed later by the confirmation token,
    /// by a failed error path, or right away if the file cannot be loaded or PREPARE_NRF cannot be
    /// sent.
    /// </summary>
    public void UpdateNRF52(string binFilePath, TaskCompletionSource<bool> updateTCS)
    {
        _updateTCS = updateTCS;
        _abortRequested = false;
        _currentProgressPercentage = 0;

        if (!LoadBinaryFile(binFilePath))
        {
            NLogger.Error("Failed to load binary file", null, DEBUG_TAG);
            _updateTCS.SetResult(false);
            return;
        }

        if (!SendNRFUpdateMessage(NRFUpdateCommands.PREPARE_NRF))
        {
            NLogger.Error("Failed to send PREPARE_NRF message", null, DEBUG_TAG);
            _updateTCS.SetResult(false);
            return;
        }
    }

    /// <summary>
    /// Runs on NRF_READY and on the first error in update mode. Both start the image again from
    /// offset zero and restart the total timer before sending the first chunk.
    /// </summary>
    private void HandleNRFReady()
    {
        _inNRFUpdateMode = true;
        _offset = 0;
        _currentState = SMPState.UPLOADING;
        StartOrResetTimer(_totalTimeoutTimer);
        UploadImage();
    }

    public void ProcessData(byte[] data)
    {
        _frame.ProcessIncomingData(data);
    }

    public void Reset()
    {
        SMPOMessage message = new SMPOMessage();
        message.Reset();
        SendMessage(message);
    }

    public void GetImagesState()
    {
        SMPImageMessage message = new SMPImageMessage();
        message.GetImagesState();
        SendMessage(message);
    }

    public void UploadImage()
    {
        if (_binFileData == null)
        {
            NLogger.Error("No bin file loaded", null, DEBUG_TAG);
            return;
        }

        SMPImageMessage message = new SMPImageMessage();
        message.UploadImage(_binFileData, _offset);
        SendMessage(message);
    }

    private bool LoadBinaryFile(string filePath)
    {
        if (!File.Exists(filePath))
        {
            NLogger.Error("File does not exist: " + filePath, null, DEBUG_TAG);
            return false;
        }

        byte[] fileData = File.ReadAllBytes(filePath);
        if (fileData.Length == 0)
        {
            NLogger.Error("File is empty: " + filePath, null, DEBUG_TAG);
            return false;
        }

        _binFileData = fileData;
        return true;
    }
    public void SendMessage(SMPMessage message)
    {
        if (_hidProtobuf == null)
        {
            NLogger.Error("sendDataFunc is null, cannot send message.", null, DEBUG_TAG);
            return;
        }

        // Each message gets the next sequence number before encoding, so the header value is part
        // of the encoded bytes.
        message.Header.Sequence = _sequence++;
        byte[] messageBytes = message.Encode();
        SMPPacketizer packetizer = new SMPPacketizer(127, 56);
        byte[][] packets = packetizer.CreateFrames(messageBytes).ToArray();

        // A failed packet raises a frame error and the remaining packets are not sent.
        foreach (var packet in packets)
        {
            if (!SendNRFUpdateMessage(NRFUpdateCommands.SMP_DATA_PACKET, packet))
            {
                OnFrameError(this, "Failed to send message.");
                return;
            }
        }

        // Armed only after every packet has gone out. If no frame or frame error stops it within 5
        // seconds, OnResponseTimeout reports an error.
        StartOrResetTimer(_responseTimeoutTimer);
    }

    private void OnFrameReady(object sender, byte[] frame)
    {
        // Any complete frame, even one that then fails to decode, counts as a response and stops
        // the response timeout.
        _responseTimeoutTimer?.Stop();
        SMPMessage message = new SMPMessage();
        if (!message.Decode(frame))
        {
            HandleError("Failed to decode the received message.");
            return;
        }

        // A map with a nonzero rc value is treated as a device error. A payload without rc is
        // passed on as success.
        if (message.Payload.Type == CBORType.Map && message.Payload.ContainsKey(SMPConstants.RC))
        {
            int returnCode = message.Payload[SMPConstants.RC].AsInt32();
            if (returnCode != 0)
            {
                HandleError("Received Error:" + returnCode);
                return;
            }
        }

        HandleSuccess(message);
    }

    private void OnFrameError(object sender, string error)
    {
        _responseTimeoutTimer?.Stop();
        HandleError(error);
    }

    public bool SendNRFUpdateMessage(NRFUpdateCommands commandId, byte[]? data = null)
    {
        try
        {
            if (_hidProtobuf == null)
            {
                NLogger.Error("sendDataFunc is null, cannot send message.", null, DEBUG_TAG);
                return false;
            }

            // Blocks until the asynchronous send finishes. An exception thrown while waiting is
            // logged and reported as false, like a failed send.
            return _hidProtobuf.SendNRFUpdateAsync(commandId, data).Result;
        }
        catch (Exception ex)
        {
            NLogger.Error("Failed to send NRF update message.", ex, DEBUG_TAG);
            return false;
        }
    }

    private void HandleSuccess(SMPMessage message)
    {
        if (message == null)
        {
            HandleError("Received message is null.");
            return;
        }

        lock (_lock)
        {
            switch (_currentState)
            {
                case SMPState.UPLOADING:
                    if (message.Payload.Type == CBORType.Map && message.Payload.ContainsKey(SMPConstants.OFF))
                    {
                        // The device's reported offset becomes the start of the next chunk, so the
                        // device, not this class, decides how far the upload has advanced.
                        _offset = message.Payload[SMPConstants.OFF].AsInt32();
                        double newProgressPercentage = 0;

                        if (_binFileData != null)
                        {
                            // For example, offset 4096 in a 16384-byte file gives 409600 / 16384 =
                            // 25 percent.
                            newProgressPercentage = (double)(_offset * 100) / _binFileData.Length;
                            _currentProgressPercentage = Math.Max(newProgressPercentage, _currentProgressPercentage);
                            ProgressCallback?.Invoke(this, _currentProgressPercentage);
                        }

                        // The total timer restarts on every acknowledged offset, so it limits the
                        // gap between acknowledgements rather than the whole upload.
                        StartOrResetTimer(_totalTimeoutTimer);

                        // When no file data is loaded, the comparison with a null length is false,
                        // so UploadImage runs and only logs that no bin file is loaded.
                        if (_offset >= _binFileData?.Length)
                        {
                            if (!SendNRFUpdateMessage(NRFUpdateCommands.RESET_NRF))
                            {
                                HandleError("Failed to send reset command");
                                return;
                            }
                        }
                        else
                        {
                            UploadImage();
                        }
                    }
                    break;

                case SMPState.QUERYING_IMAGE_STATE:
                    break;

                case SMPState.RESETTING:
                    break;

                default:
                    NLogger.Warn("Unknown command" + _currentState, DEBUG_TAG);
                    break;
            }
        }
    }

    /// <summary>
    /// Outside update mode, an error only finalizes. Inside it, the first error restarts the upload
    /// and returns before finalizing. A later error resets the nRF, completes the task with false,
    /// and then finalizes.
    /// </summary>
    private void HandleError(string error)
    {
        if (_inNRFUpdateMode)
        {
            if (!_abortRequested)
            {
                _abortRequested = true;
                _responseTimeoutTimer?.Stop();
                _totalTimeoutTimer?.Stop();

                HandleNRFReady();
                return;
            }
            else
            {
                NLogger.Error("Error on Abort processing OTA, reply NRF : " + error, null, DEBUG_TAG);
                SendNRFUpdateMessage(NRFUpdateCommands.RESET_NRF);
                _updateTCS?.SetResult(false);
            }
        }

        FinalizeNRFUpdate();
    }

    /// <summary>
    /// Returns to IDLE and leaves update mode, so later confirmation tokens are ignored and errors
    /// no longer trigger a restart.
    /// </summary>
    private void FinalizeNRFUpdate()
    {
        _currentState = SMPState.IDLE;
        _totalTimeoutTimer?.Stop();
        _inNRFUpdateMode = false;
    }

    private void SetupTimers()
    {
        // Both timers are one-shot because AutoReset is false, and StartOrResetTimer re-arms them
        // for each wait.
        _responseTimeoutTimer = new Timer
        {
            Interval = 5000,
            AutoReset = false
        };
        _totalTimeoutTimer = new Timer
        {
            Interval = 10000,
            AutoReset = false
        };

        _responseTimeoutTimer.Elapsed += OnResponseTimeout;
        _totalTimeoutTimer.Elapsed += OnTotalTimeout;
    }

    /// <summary>
    /// Stopping before starting restarts the full interval even if the timer is already running.
    /// </summary>
    private static void StartOrResetTimer(Timer? timer)
    {
        if (timer != null)
        {
            timer.Stop();
            timer.Start();
        }
    }

    /// <summary>
    /// Detaches every handler this instance attached, so HID messages and frame events no longer
    /// reach it.
    /// </summary>
    public void Dispose()
    {
        NLogger.Debug("Dispose()", DEBUG_TAG);
        _hidProtobuf.NRFUpdateMessageReceived -= OnNRFUpdateMessageReceived;
        ProgressCallback = null;
        _frame.FrameError -= OnFrameError;
        _frame.FrameReady -= OnFrameReady;
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Elapsed handlers run on a timer thread, so they take the shared lock before touching update
    /// state.
    /// </summary>
    private void OnResponseTimeout(object? sender, ElapsedEventArgs e)
    {
        lock (_lock)
        {
            HandleError("Response Timeout.");
        }
    }

    private void OnTotalTimeout(object? sender, ElapsedEventArgs e)
    {
        lock (_lock)
        {
            HandleError("Total Timeout.");
        }
    }
}
