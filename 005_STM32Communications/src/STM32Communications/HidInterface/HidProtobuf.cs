/*
 * Wraps a protobuf message broker with typed requests to the device's STM and NRF sides. Each
 * public method builds a protobuf message, sends it through the broker's SendAsync and turns the
 * response into a plain result. A missing, unsuccessful or wrongly typed response yields null,
 * false or an empty string. The two Braille-to-QWERTY methods split a key map into a run of
 * chunked messages. The broker's broadcast event is subscribed in the constructor and unsubscribed
 * in Dispose, and in between NRF_UPDATE broadcasts are re-raised as NRFUpdateMessageReceived.
 */
using Zaltaria.NLogger;
using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Events;
using STM32Communications.HidInterface.Interfaces;
using STM32Communications.HidInterface.Models;
using STM32Communications.KeyCode;
using STM32Communications.Models.Versions;

using STMBraille2Qwerty;

using System;
using System.Security;
using System.Threading.Tasks;

namespace STM32Communications.HidInterface
{
    /// <summary>
    /// Holds no device state of its own; every call goes through the broker, and IsValid simply
    /// reports the broker's state.
    /// </summary>
    public class HidProtobuf : IHidProtobuf, IDisposable
    {
        /// <summary>
        /// Shared by every method, and its BroadcastMessageReceived event is what drives
        /// NRFUpdateMessageReceived.
        /// </summary>
        private readonly IProtobufMessageBroker _protobufMessageBroker;
        /// <summary>
        /// Set by the first Dispose so that later calls skip the unsubscribe.
        /// </summary>
        private bool _disposed;

        public HidProtobuf(IProtobufMessageBroker protobufMessageBroker)
        {
            _protobufMessageBroker = protobufMessageBroker;
            // Subscribing here means broadcasts are forwarded as soon as the object exists, before
            // any request is sent; Dispose removes the handler.
            _protobufMessageBroker.BroadcastMessageReceived += OnBroadcastMessageReceived;
        }

        #region Interface Events
        /// <summary>
        /// Raised only for NRF_UPDATE broadcasts, as filtered in OnBroadcastMessageReceived.
        /// </summary>
        public event EventHandler<NRFUpdateMessageEventArgs>? NRFUpdateMessageReceived;
        #endregion

        #region Interface Properties
        public bool IsValid => _protobufMessageBroker.IsValid;
        #endregion

        #region Interface Methods
        public async Task UpdateSTMBrailleToQwertyAsync(byte[] qwertyMap)
        {
            // The 56-byte Map buffer (with the command, tag and length it fills the 60 data bytes
            // of a report) and this data object are reused for every chunk, and
            // SerializeProtobufMap refills them in place through its ref arguments. The loop stops
            // only when it returns true, so the whole map is sent as a sequence of messages.
            STMBraille2Qwerty.STMBraille2Qwerty data = new STMBraille2Qwerty.STMBraille2Qwerty() { Map = Google.Protobuf.ByteString.CopyFrom(new byte[56]) };
            // Starts at 1 so the first pass picks the Start command; SerializeProtobufMap advances
            // it through ref, and any later value selects Continue.
            ushort offset = 1;

            NLogger.Info("UpdateSTMBrailleToQwertyAsync");
            do
            {
                data.Command = offset == 1 ? Command.StmBrailleToQwertyStart : Command.StmBrailleToQwertyContinue;
                bool finished = BrailleToKeyCode.SerializeProtobufMap(qwertyMap, ref data, ref offset);
                // Each chunk is awaited before the next is serialized, because data is refilled in
                // place on the next pass; the response is not checked.
                await _protobufMessageBroker.SendAsync(new ProtobufMessageRequest(MessageType.STM_BRAILLE_2_QWERTY, data), false);
                if (finished)
                {
                    break;
                }
            } while (true);
        }

        /// <summary>
        /// Same chunked loop as UpdateSTMBrailleToQwertyAsync but with the Fn Start and Continue
        /// commands; the message type stays STM_BRAILLE_2_QWERTY, so only the command tells the two
        /// maps apart.
        /// </summary>
        public async Task UpdateSTMFnBrailleToQwertyAsync(byte[] fnQwertyMap)
        {
            STMBraille2Qwerty.STMBraille2Qwerty data = new STMBraille2Qwerty.STMBraille2Qwerty() { Map = Google.Protobuf.ByteString.CopyFrom(new byte[56]) };
            ushort offset = 1;

            NLogger.Info("UpdateSTMFnBrailleToQwertyAsync");
            do
            {
                data.Command = offset == 1 ? Command.StmFnBrailleToQwertyStart : Command.StmFnBrailleToQwertyContinue;
                bool finished = BrailleToKeyCode.SerializeProtobufMap(fnQwertyMap, ref data, ref offset);
                await _protobufMessageBroker.SendAsync(new ProtobufMessageRequest(MessageType.STM_BRAILLE_2_QWERTY, data), false);
                if (finished)
                {
                    break;
                }
            } while (true);
        }

        public async Task<bool> SendNRFUpdateAsync(NRFUpdateCommands commandId, byte[]? data = null)
        {
            // A null data array is sent as an empty ByteString rather than left out.
            NRFUpdate msg = new NRFUpdate() { CommandID = (uint)commandId, Data = Google.Protobuf.ByteString.CopyFrom(data ?? Array.Empty<byte>()) };
            var response = await _protobufMessageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_UPDATE, msg), false);
            // True only when the broker reports success; no payload is read and no timeout is
            // passed.
            return response.IsSuccess;
        }

        public async Task<string?> RequestStmSerialNumberAsync()
        {
            NLogger.Debug("RequestStmSerialNumberAsync");
            // Differs from the NRF request below only in the CommandID value and the message type.
            SerialNumberInfo msg = new SerialNumberInfo() { CommandID = 1 };
            var response = await _protobufMessageBroker.SendAsync(
                new ProtobufMessageRequest(MessageType.STM_SERIAL_NUMBER, msg, TimeSpan.FromSeconds(3)));

            // Failure gives string.Empty, while a successful response with no payload gives null,
            // so callers can tell the two cases apart.
            if (response is null || !response.IsSuccess)
            {
                NLogger.Warn($"{MessageType.STM_SERIAL_NUMBER} error occurred, returning default string.");
                return string.Empty;
            }

            // The payload is turned into text through ToString, whatever its runtime type.
            return response.Payload?.ToString();
        }

        public async Task<string?> RequestNrfSerialNumberAsync()
        {
            NLogger.Debug("RequestNrfSerialNumberAsync");
            SerialNumberInfo msg = new SerialNumberInfo() { CommandID = 0 };
            var response = await _protobufMessageBroker.SendAsync(
                new ProtobufMessageRequest(MessageType.NRF_SERIAL_NUMBER, msg, TimeSpan.FromSeconds(3)));

            if (response is null || !response.IsSuccess)
            {
                NLogger.Warn($"{MessageType.NRF_SERIAL_NUMBER} error occurred, returning default string.");
                return string.Empty;
            }

            return response.Payload?.ToString();
        }

        public async Task<VersionInfoModel?> RequestVersionInfoAsync(MessageType type)
        {
            // The request carries no message body; the MessageType argument alone selects which
            // version is asked for.
            var response = await _protobufMessageBroker.SendAsync(new ProtobufMessageRequest(type, null, TimeSpan.FromSeconds(3)));

            // The pattern both type-checks and binds msg, so a successful reply carrying some
            // other payload type is handled like a failure and gives null.
            if (response is null || !response.IsSuccess || response.Payload is not VersionInfoModel msg)
            {
                NLogger.Warn($"{type} error occurred, returning default model.");
                return null;
            }

            return msg;
        }

        public async Task<NRFBLEConnectionMessage?> SendNRFBLEConnectionMessageAsync(NRFBLEConnectionMessage msg)
        {
            // MacAddress is copied only when it has exactly 6 bytes; null or any other length, for
            // example 5 bytes, is sent as empty. Name is UTF-8 encoded unless it is null or empty.
            NRFBleConn message = new NRFBleConn
            {
                CommandID = (uint)msg.CommandID,
                MacAddress = msg.MacAddress is not null && msg.MacAddress.Length == 6 ? Google.Protobuf.ByteString.CopyFrom(msg.MacAddress) : Google.Protobuf.ByteString.Empty,
                Name = !String.IsNullOrEmpty(msg.Name) ? Google.Protobuf.ByteString.CopyFromUtf8(msg.Name) : Google.Protobuf.ByteString.Empty,
                Id = msg.Id
            };

            var response = await _protobufMessageBroker.SendAsync(new ProtobufMessageRequest(MessageType.NRF_BLE_CONN, message, TimeSpan.FromSeconds(3)));
            if (response is null || !response.IsSuccess || response.Payload is not NRFBLEConnectionMessage broadcastMessage)
            {
                NLogger.Warn($"{nameof(HidProtobuf)}:{nameof(SendNRFBLEConnectionMessageAsync)} - NRF_BLE_CONN with command {msg.CommandID} see log for more details, returning null payload!");
                return null;
            }

            return broadcastMessage;
        }

        /// <summary>
        /// Three outcomes: true or false as reported by the device, or null when the request failed
        /// or the reply was not an STMUtilsMessage.
        /// </summary>
        public async Task<bool?> RequestModifierKeysStatusAsync()
        {
            NLogger.Debug("RequestModifierKeysStatusAsync");
            STMUtils msg = new STMUtils() { CommandID = (uint)STMUtilsCommands.GET_MODIFIER_KEYS_ENABLED };
            var response = await _protobufMessageBroker.SendAsync(new ProtobufMessageRequest(MessageType.STM_UTILS, msg, TimeSpan.FromSeconds(3)));

            if (response is null || !response.IsSuccess)
            {
                NLogger.Warn($"{MessageType.STM_UTILS} error occurred, returning default bool.");
                return null;
            }

            if (response.Payload is not STMUtilsMessage message)
            {
                NLogger.Warn($"{MessageType.STM_UTILS} error occurred, received {response.Payload?.GetType().Name}, returning default value.");
                return null;
            }
            else
            {
                NLogger.Info($"Response: {message.ModifierKeysEnabled}");
                return message.ModifierKeysEnabled;
            }
        }

        public async Task<bool> SendModifierKeysMessageAsync(bool enableModifierKeys)
        {
            STMUtils msg = new STMUtils() { CommandID = (uint)STMUtilsCommands.SET_MODIFIER_KEYS_ENABLED, ModifierKeysEnabled = enableModifierKeys };
            var response = await _protobufMessageBroker.SendAsync(new ProtobufMessageRequest(MessageType.STM_UTILS, msg, TimeSpan.FromSeconds(3)));

            if (response is null || !response.IsSuccess)
            {
                NLogger.Warn($"{MessageType.STM_UTILS} error occurred, returning default bool.");
                return false;
            }

            if (response.Payload is not STMUtilsMessage message)
            {
                NLogger.Warn($"{MessageType.STM_UTILS} error occurred, received {response.Payload?.GetType().Name}, returning default value.");
                return false;
            }

            NLogger.Info($"ModifierKeysEnabled: {message.ModifierKeysEnabled}, enableModifierKeys: {enableModifierKeys}");
            // Succeeds only when the reply echoes the requested value: asking for true and
            // receiving ModifierKeysEnabled false returns false.
            return message.ModifierKeysEnabled == enableModifierKeys;
        }

        public async Task SendSystemEventMessageAsync(SystemEvents systemEvents)
        {
            NLogger.Info($"SendCommandMessageAsync: {systemEvents}");
            STMUtils msg = new STMUtils() { CommandID = (uint)STMUtilsCommands.NOTIFY_SYSTEM_EVENT, SystemEvent = (uint)systemEvents };
            // The caller gets no result; the method completes when SendAsync does, under a
            // one-second timeout.
            var response = await _protobufMessageBroker.SendAsync(new ProtobufMessageRequest(MessageType.STM_UTILS, msg, TimeSpan.FromSeconds(1)), false);
        }
        #endregion

        #region Helpers
        private void OnBroadcastMessageReceived(object? sender, BroadcastMessageEventArgs e)
        {
            // Only NRF_UPDATE is forwarded; every other broadcast type is just logged.
            if (e.Message.Type is MessageType.NRF_UPDATE)
            {
                // The payload is cast with as, so any payload that is not an NRFUpdateMessage
                // arrives as null; the second argument inverts IsSuccess, so it is true when the
                // broadcast reports an error.
                NRFUpdateMessageReceived?.Invoke(this, new NRFUpdateMessageEventArgs(e.Message.Payload as NRFUpdateMessage, !e.Message.IsSuccess, e.Message.Error));
            }
            else
            {
                NLogger.Debug($"OnBroadcastMessageReceived: payload type {e.Message.Type} not implemented...");
            }
        }
        #endregion

        #region IDisposable Implementation
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// disposing is true only when called from Dispose(), which is the only path that
        /// unsubscribes; _disposed makes any second call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _protobufMessageBroker.BroadcastMessageReceived -= OnBroadcastMessageReceived;
                }
                _disposed = true;
            }
        }
        #endregion
    }
}
