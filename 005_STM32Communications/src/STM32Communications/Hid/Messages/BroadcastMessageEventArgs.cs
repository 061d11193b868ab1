/*
 * Carries one ProtobufMessageResponse through a standard .NET event; the message is fixed at
 * construction and only read afterwards.
 */
using STM32Communications.HidInterface.Models;

namespace STM32Communications.Hid.Messages
{
    public class BroadcastMessageEventArgs : EventArgs
    {
        private readonly ProtobufMessageResponse _message;
        public BroadcastMessageEventArgs(ProtobufMessageResponse message)
        {
            _message = message;
        }

        public ProtobufMessageResponse Message => _message;
    }
}
