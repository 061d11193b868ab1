/*
 * Sends Bluetooth connection, firmware-reset and state-change commands through a protobuf message
 * broker, and turns the broker's broadcasts into two typed events. Each command method builds a
 * protobuf request (NRFBleConn, NRFUpdate or STMState) with a command ID and awaits the broker's
 * SendAsync. A null or unsuccessful response is logged as a warning and reduced to null, false or
 * an empty string. Broadcasts flow the other way: the constructor subscribes
 * OnBroadcastMessageReceived, which dispatches by message type. The broker subscription is the
 * only state shared across methods, and it stays attached until Dispose removes it.
 */
using Google.Protobuf;
using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Events;
using STM32Communications.HidInterface.Interfaces;
using STM32Communications.HidInterface.Models;
using STM32Communications.Models;
using System;
using System.Threading.Tasks;

#nullable enable
/// <summary>
/// Holds a subscription on the broker it is given but does not own the broker itself: Dispose only
/// detaches the handler and never disposes the broker.
/// </summary>
internal sealed class BluetoothHidBridge : IBluetoothHidProtobuf, IDisposable
{
  /// <summary>
  /// Shared by every command method and by the broadcast handler; it is assigned once, in the
  /// constructor.
  /// </summary>
  private readonly IProtobufMessageBroker messageBroker;
  /// <summary>
  /// Set by Dispose(bool) so that a second Dispose call does not try to detach the handler again.
  /// </summary>
  private bool disposed;

  public BluetoothHidBridge(IProtobufMessageBroker messageBroker)
  {
    this.messageBroker = messageBroker;
    // Broadcasts start reaching this bridge as soon as it is constructed, and the broker keeps a
    // reference to it until Dispose removes the handler.
    this.messageBroker.BroadcastMessageReceived += new EventHandler<BroadcastMessageEventArgs>(this.OnBroadcastMessageReceived);
  }

  /// <inheritdoc />
  public event EventHandler<NRFBLEConnectionMessageEventArgs>? BroadcastMessageReceived;

  /// <inheritdoc />
  public event EventHandler<STMStateMessageEventArgs>? STMStateMessageReceived;

  /// <summary>
  /// Validity is taken straight from the broker. The command methods below do not check it before
  /// sending.
  /// </summary>
  public bool IsValid => this.messageBroker.IsValid;

  /// <summary>
  /// Message types other than NRF_BLE_CONN and STM_STATE raise no event; they are only logged at
  /// debug level and dropped.
  /// </summary>
  private void OnBroadcastMessageReceived(object? sender, BroadcastMessageEventArgs e)
  {
    switch (e.Message.Type)
    {
      case MessageType.NRF_BLE_CONN:
        // The payload is cast with `as`, so a payload of another type reaches subscribers as null.
        // The second argument is the negation of IsSuccess, so it is true when the broker marked
        // the message as failed, and the broker's error travels with it. With no subscribers, `?.`
        // skips building the arguments.
        this.BroadcastMessageReceived?.Invoke(this, new NRFBLEConnectionMessageEventArgs(e.Message.Payload as NRFBLEConnectionMessage, !e.Message.IsSuccess, e.Message.Error));
        break;
      case MessageType.STM_STATE:
        // Same mapping as above, applied to STM state broadcasts.
        this.STMStateMessageReceived?.Invoke(this, new STMStateMessageEventArgs(e.Message.Payload as STMStateMessage, !e.Message.IsSuccess, e.Message.Error));
        break;
      default:
        // Logs the unrecognised type value so that unhandled broadcast kinds show up in debug
        // output.
        Zaltaria.NLogger.NLogger.Debug($"{StringTable.GetString2(-1804184623)}{e.Message.Type}{StringTable.GetString2(-1804182481)}", StringTable.GetString2(-1804184855), 44);
        break;
    }
  }

  /// <inheritdoc />
  public async Task<NRFUpdateMessage> ResetNRFAsync()
  {
    // The reset command carries no data, so Data is set explicitly to an empty ByteString.
    NRFUpdate request = new NRFUpdate { CommandID = (uint)NRFUpdateCommands.RESET_NRF, Data = ByteString.Empty };
    // This call passes false as the broker's second argument, as do the state, advertising,
    // pairing and MAC-setting calls; first scan, connect, activate, reconnect, disconnect, remove
    // and name lookup use the broker's default.
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_UPDATE, request, null), false);
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184654)}{NRFUpdateCommands.RESET_NRF}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 60);
      // Callers get null despite the non-nullable result type and must check for it.
      return null!;
    }
    // A successful response whose payload is not an NRFUpdateMessage also yields null, and in that
    // case no warning is logged.
    return (response.Payload as NRFUpdateMessage)!;
  }

  /// <inheritdoc />
  public Task ActivateBluetoothTerminalMode()
  {
    // The two terminal-mode methods differ only in the requested state value: 3 here and 2 in the
    // braille method. Both go through SendStateChangeAsync.
    return this.SendStateChangeAsync(new STMStateMessage(STMStateCommands.REQUEST_STATE_CHANGE, 3U));
  }

  /// <inheritdoc />
  public Task ActivateBrailleTerminalMode()
  {
    return this.SendStateChangeAsync(new STMStateMessage(STMStateCommands.REQUEST_STATE_CHANGE, 2U));
  }

  /// <summary>
  /// The broker's response is awaited but never inspected, so this task completes normally even
  /// when the broker reports failure.
  /// </summary>
  public async Task SendStateChangeAsync(STMStateMessage message)
  {
    Zaltaria.NLogger.NLogger.Debug($"{StringTable.GetString2(-1804184697)}{message.CommandID}{StringTable.GetString2(-1804184607)}{message.State}", StringTable.GetString2(-1804184855), 75);
    // The explicit cast keeps only the low 8 bits of the command ID in the request.
    STMState request = new STMState { CommandID = (byte) message.CommandID, State = message.State };
    await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.STM_STATE, request, null), false);
  }

  /// <inheritdoc />
  public async Task<bool> ExecuteFirstScanAsync()
  {
    // Only the command ID is set; this command carries no MAC address.
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.START_FIRST_SCAN };
    // Only success or failure is taken from the response; any payload is ignored.
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null));
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.START_FIRST_SCAN}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 93);
      return false;
    }
    return true;
  }

  /// <inheritdoc />
  public async Task<BluetoothDevice> ConnectDeviceAsync(byte[] macAddress)
  {
    // The length is checked before any request is built. For example, a 5-byte array fails the
    // check, logs a warning and returns null without contacting the broker. A null array throws a
    // NullReferenceException when `.Length` is read.
    if (BluetoothDevice.MacAddressLength != macAddress.Length)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804185355)}{macAddress.Length}{StringTable.GetString2(-1804185400)}{6}{StringTable.GetString2(-1804185290)}", StringTable.GetString2(-1804184855), 104);
      return null!;
    }
    // ByteString.CopyFrom copies the bytes, so later changes to the caller's array do not alter
    // the request.
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.CONNECT, MacAddress = ByteString.CopyFrom(macAddress) };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null));
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.CONNECT}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 117);
      return null!;
    }
    NRFBLEConnectionMessage? connectionMessage = response.Payload as NRFBLEConnectionMessage;
    // Three paths lead to null: a wrong address length, a failed send, or a payload that is not a
    // connection message. Only a connection payload is converted through ToBluetoothDevice.
    return connectionMessage != null ? BluetoothDeviceExtensions.ToBluetoothDevice(connectionMessage) : null!;
  }

  /// <inheritdoc />
  public async Task<BluetoothDevice> ActivateDeviceAsync(byte[] macAddress)
  {
    if (BluetoothDevice.MacAddressLength != macAddress.Length)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804185355)}{macAddress.Length}{StringTable.GetString2(-1804185400)}{6}{StringTable.GetString2(-1804185290)}", StringTable.GetString2(-1804184855), 128);
      return null!;
    }
    // Same flow as ConnectDeviceAsync; only the command ID differs.
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.ACTIVATE_CONN, MacAddress = ByteString.CopyFrom(macAddress) };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null));
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.ACTIVATE_CONN}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 141);
      return null!;
    }
    NRFBLEConnectionMessage? connectionMessage = response.Payload as NRFBLEConnectionMessage;
    return connectionMessage != null ? BluetoothDeviceExtensions.ToBluetoothDevice(connectionMessage) : null!;
  }

  /// <inheritdoc />
  public async Task<bool> ReconnectDevicesAsync()
  {
    // This command takes no argument, and its result is reduced to whether the broker reported
    // success.
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.RECONNECT_DEVICES };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null));
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.RECONNECT_DEVICES}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 158);
      return false;
    }
    return true;
  }

  /// <inheritdoc />
  public async Task<BluetoothDevice> DisconnectDeviceAsync(byte[] macAddress)
  {
    if (BluetoothDevice.MacAddressLength != macAddress.Length)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804185355)}{macAddress.Length}{StringTable.GetString2(-1804185400)}{6}{StringTable.GetString2(-1804185290)}", StringTable.GetString2(-1804184855), 169);
      return null!;
    }
    // Same validation, failure handling and payload conversion as connect and activate, using the
    // DISCONNECT command.
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.DISCONNECT, MacAddress = ByteString.CopyFrom(macAddress) };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null));
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.DISCONNECT}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 182);
      return null!;
    }
    NRFBLEConnectionMessage? connectionMessage = response.Payload as NRFBLEConnectionMessage;
    return connectionMessage != null ? BluetoothDeviceExtensions.ToBluetoothDevice(connectionMessage) : null!;
  }

  /// <inheritdoc />
  public async Task<BluetoothDevice> PermanentlyRemoveDeviceAsync(byte[] macAddress)
  {
    if (BluetoothDevice.MacAddressLength != macAddress.Length)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804185355)}{macAddress.Length}{StringTable.GetString2(-1804185400)}{6}{StringTable.GetString2(-1804185290)}", StringTable.GetString2(-1804184855), 193);
      return null!;
    }
    // Same flow again, using the PERMANENTLY_REMOVE command.
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.PERMANENTLY_REMOVE, MacAddress = ByteString.CopyFrom(macAddress) };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null));
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.PERMANENTLY_REMOVE}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 206);
      return null!;
    }
    NRFBLEConnectionMessage? connectionMessage = response.Payload as NRFBLEConnectionMessage;
    return connectionMessage != null ? BluetoothDeviceExtensions.ToBluetoothDevice(connectionMessage) : null!;
  }

  /// <inheritdoc />
  public async Task<string> GetAdvertisingNameAsync()
  {
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.GET_ADVERTISING_NAME };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null));
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.GET_ADVERTISING_NAME}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 223);
      return null!;
    }
    NRFBLEConnectionMessage? connectionMessage = response.Payload as NRFBLEConnectionMessage;
    // The name is read from the connection payload. If the response carries another payload type,
    // callers receive null rather than an empty string.
    return connectionMessage != null ? connectionMessage.Name : null!;
  }

  /// <inheritdoc />
  public async Task<bool> StartAdvertisingAsync()
  {
    // Advertising is started with ADD_DEVICE and stopped with CANCEL_ADD_DEVICE, and each method
    // reports only whether the broker accepted the command.
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.ADD_DEVICE };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null), false);
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.ADD_DEVICE}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 240);
      return false;
    }
    return true;
  }

  /// <inheritdoc />
  public async Task<bool> StopAdvertisingAsync()
  {
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.CANCEL_ADD_DEVICE };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null), false);
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.CANCEL_ADD_DEVICE}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 257);
      return false;
    }
    return true;
  }

  /// <inheritdoc />
  public async Task<bool> GetPairedDevicesListAsync()
  {
    // Returns only whether the request succeeded. No device list is read from the response here.
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.GET_PAIRED_DEVICES_LIST };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null), false);
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.UNPAIR_ALL}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 274);
      return false;
    }
    return true;
  }

  /// <inheritdoc />
  public async Task<bool> UnpairAllDevicesAsync()
  {
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.UNPAIR_ALL };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null), false);
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.UNPAIR_ALL}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 291);
      return false;
    }
    return true;
  }

  /// <inheritdoc />
  public async Task<bool> SetComMacAddressAsync(byte[] macAddress)
  {
    // This is the bool-returning variant of the address check: a wrong length returns false and
    // sends nothing.
    if (BluetoothDevice.MacAddressLength != macAddress.Length)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804185355)}{macAddress.Length}{StringTable.GetString2(-1804185400)}{6}{StringTable.GetString2(-1804185290)}", StringTable.GetString2(-1804184855), 302);
      return false;
    }
    // The address is copied into the request the same way as in the connection commands.
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.SET_COM_MAC_ADDR, MacAddress = ByteString.CopyFrom(macAddress) };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null), false);
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.SET_COM_MAC_ADDR}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 315);
      return false;
    }
    return true;
  }

  /// <inheritdoc />
  public async Task<string> GetDeviceNameAsync(byte[] macAddress)
  {
    NRFBleConn request = new NRFBleConn { CommandID = (uint)NRFBleConnCommands.GET_DEVICE_NAME, MacAddress = ByteString.CopyFrom(macAddress) };
    ProtobufMessageResponse response = await this.messageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, request, null), false);
    if (response == null || !response.IsSuccess)
    {
      Zaltaria.NLogger.NLogger.Warn($"{StringTable.GetString2(-1804184818)}{NRFBleConnCommands.GET_DEVICE_NAME}{StringTable.GetString2(-1804184732)}", StringTable.GetString2(-1804184855), 333);
      return string.Empty;
    }
    return string.Empty;
  }

  /// <inheritdoc />
  public void Dispose()
  {
    // Follows the usual dispose pattern: detach through Dispose(true), then tell the garbage
    // collector not to finalize this instance.
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected void Dispose(bool disposing)
  {
    // Makes repeated Dispose calls harmless.
    if (this.disposed)
      return;
    if (disposing)
      this.messageBroker.BroadcastMessageReceived -= new EventHandler<BroadcastMessageEventArgs>(this.OnBroadcastMessageReceived);
    // The flag is set even when disposing is false, so a later call with true will not detach the
    // handler.
    this.disposed = true;
  }
}
