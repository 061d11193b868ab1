/*
 * Event data carrying an NRF update message; isError defaults to false and error to null, and all
 * three values are read-only once constructed.
 */
using System;

using STM32Communications.Hid.Messages;

namespace STM32Communications.HidInterface.Events
{
    public class NRFUpdateMessageEventArgs : EventArgs
    {
        public NRFUpdateMessageEventArgs(NRFUpdateMessage message, bool isError = false, Exception? error = null)
        {
            this.Message = message;
            this.IsError = isError;
            this.Error = error;
        }

        public NRFUpdateMessage Message { get; }

        public bool IsError { get; }

        public Exception? Error { get; }
    }
}
