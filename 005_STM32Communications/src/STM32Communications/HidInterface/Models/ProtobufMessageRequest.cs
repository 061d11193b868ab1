/*
 * Bundles what a request needs: a MessageType, an optional protobuf payload and a timeout. The
 * type and payload are fixed at construction because their setters are private, while Timeout
 * stays writable.
 */
using Google.Protobuf;
using System;
using STM32Communications.HidInterface.Enums;

namespace STM32Communications.HidInterface.Models
{
    public class ProtobufMessageRequest
    {
        private MessageType _type;
        private IMessage _payload; // Can be null if message doesn't need a payload
        private TimeSpan _timeout;

        public ProtobufMessageRequest(MessageType type, IMessage payload = null, TimeSpan? timeout = null)
        {
            _type = type;
            _payload = payload;
            // A null timeout becomes 30 seconds; any explicit value, including TimeSpan.Zero, is
            // kept as given.
            _timeout = timeout ?? TimeSpan.FromSeconds(30); // Default timeout
        }

        public MessageType Type => _type;
        private void SetType(MessageType value) => _type = value;

        public IMessage Payload => _payload;
        private void SetPayload(IMessage value) => _payload = value;

        public TimeSpan Timeout
        {
            get => _timeout;
            set => _timeout = value;
        }
    }
}
