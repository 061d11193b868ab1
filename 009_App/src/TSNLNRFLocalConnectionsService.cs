using Zaltaria.NLogger;
using STM32Communications.HidInterface.Interfaces;

/// <summary>
/// Service managing local Bluetooth/NRF connections
/// </summary>
public sealed partial class TSNLNRFLocalConnectionsService : NRFConnectionsService, IDisposable
{
    #region Fields

    /// <summary>Service disposed flag</summary>
    private bool disposed = false;

    /// <summary>Flag indicating service ready</summary>
    private bool isServiceReady = false;

    private readonly IBluetoothHidProtobuf _blehidProto;

    private readonly IHidProtobuf _hidProto;

    private STM32Communications.HidInterface.HidNRFDebug hidNrf;

    /// <summary>Task awaiting a Ble connection request reply</summary>
    private TaskCompletionSource<bool>? ConnectMsgTask;

    /// <summary>Last Ble connection request reply</summary>
    private string? ConnectMsg;

    /// <summary>Task awaiting a Ble disconnection request reply</summary>
    private TaskCompletionSource<bool>? DisconnectMsgTask;

    /// <summary>Last Ble disconnection request reply</summary>
    private string? DisconnectMsg;

    /// <summary>Task awaiting SDS receipt</summary>
    private TaskCompletionSource<bool>? SdsTask;

    /// <summary>Task awaiting name setting</summary>
    private TaskCompletionSource<bool>? NameTask;

    /// <summary>Last advertised device name</summary>
    private string? AdvName;

    /// <summary>Handler raised on failure/error</summary>
    private EventHandler<StatusArgs>? connectionError;

    private EventHandler<MacAddressEventArgs>? deviceConnected;

    private EventHandler<MacAddressEventArgs3>? deviceDisconnected;

    private EventHandler<DeviceNameEventArgs>? deviceNameReceived;

    private EventHandler<MacAddressEventArgs2>? connectionEstablished;

    private EventHandler<MacAddressEventArgs2>? deviceUpdated;

    private EventHandler<MacAddressEventArgs2>? deviceRemoved;

    private EventHandler<DeviceFoundEventArgs>? deviceFound;

    private EventHandler<EventArgs>? scanStarted;

    private EventHandler<DeviceAddressEventArgs>? deviceAddressReceived;

    private EventHandler<EventArgs>? testButtonLongPressPerformed;

    private EventHandler<EventArgs>? nextButtonLongPressPerformed;

    private EventHandler<EventArgs>? prevButtonLongPressPerformed;

    private EventHandler<EventArgs>? scanEnded;

    private readonly object LocationLockObject = new object();
    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="TSNLNRFLocalConnectionsService"/> class
    /// </summary>
    /// <param name="blehidProto"></param>
    /// <param name="hidProto"></param> 
    public TSNLNRFLocalConnectionsService(IBluetoothHidProtobuf blehidProto, IHidProtobuf hidProto)
    {
        _blehidProto = blehidProto;
        _hidProto = hidProto;

        // Handlers are attached here rather than in initialization, so messages can arrive before
        // the service is ready. Dispose detaches these same three.
        _blehidProto.BroadcastMessageReceived += OnBroadcastMessageReceived;
        _blehidProto.STMStateMessageReceived += OnSTMStateMessageReceived;
        _hidProto.NRFUpdateMessageReceived += OnNRFUpdateMessageReceived;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Releases the allocated resources for this service and
    /// performs the service cleanup and shutdown
    /// </summary>
    public void Dispose()
    {
        // A repeated Dispose skips this block, so each protocol object is unsubscribed and
        // disposed at most once.
        if (!disposed)
        {
            // Each handler is removed before its protocol object is disposed, so no callback
            // reaches this instance during that disposal.
            _blehidProto.BroadcastMessageReceived -= OnBroadcastMessageReceived;
            _blehidProto.STMStateMessageReceived -= OnSTMStateMessageReceived;
            _blehidProto.Dispose();
            _hidProto.NRFUpdateMessageReceived -= OnNRFUpdateMessageReceived;
            _hidProto.Dispose();
            disposed = true;
            // Clearing the ready flag makes the initialized-state wrapper refuse further calls
            // after disposal.
            isServiceReady = false;
        }

        GC.SuppressFinalize(this);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Runs the given call if the Bluetooth HID link is valid
    /// </summary>
    /// <param name="failValue">Value returned when the link is not valid</param>
    /// <param name="call">The call to run</param>
    /// <returns>The result of the call, or <paramref name="failValue"/></returns>
    private async Task<T> WrapCall<T>(T failValue, Func<Task<T>> call)
    {
        // The link is checked at every call, not only at initialization. An invalid link logs and
        // returns failValue without running call.
        if (!_blehidProto.IsValid)
        {
            NLogger.Error(StringLookup.Get(-1893628017), null, StringLookup.Get(-1893628727), 221);

            return failValue;
        }

        return await call();
    }

    /// <summary>
    /// Runs the given call if the service is initialized and the Bluetooth HID link is valid
    /// </summary>
    /// <param name="call">The call to run</param>
    /// <returns>A <see cref="Task" /> representing the asynchronous operation</returns>
    private async Task WrapCallForInitializedAndActiveStateAsync(Func<Task> call)
    {
        // Readiness is checked before the link, so an uninitialized service reports that error
        // even when the link is also invalid.
        if (!isServiceReady)
        {
            NLogger.Error(StringLookup.Get(-1893628348), null, StringLookup.Get(-1893628727), 232);

            return;
        }

        if (!_blehidProto.IsValid)
        {
            NLogger.Error(StringLookup.Get(-1893628400), null, StringLookup.Get(-1893628727), 238);

            return;
        }

        // Exceptions thrown by call are not caught here and reach the awaiting caller.
        await call();
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Initializes the service
    /// </summary>
    /// <returns>A <see cref="Task" /> representing the asynchronous operation</returns>
    protected override async Task<bool> InitializeAsyncCore()
    {
        // Once ready, later calls return true without checking the link again.
        if (isServiceReady)
        {
            return true;
        }

        try
        {
            if (!_blehidProto.IsValid)
            {
                NLogger.Error(StringLookup.Get(-1893628242), null, StringLookup.Get(-1893628727), 87);

                return false;
            }

            // Reached only with a valid link, so this is the only place the flag becomes true.
            isServiceReady = true;

            return true;
        }
        catch (Exception ex)
        {
            // Exceptions become a status event plus false instead of propagating. With no
            // subscriber, only false is returned.
            connectionError?.Invoke(this, new StatusArgs(StringLookup.Get(-1893627529) + ex.Message));

            return false;
        }
    }

    #endregion
}
