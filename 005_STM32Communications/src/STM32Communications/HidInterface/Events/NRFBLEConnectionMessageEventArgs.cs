/*
 * Event data wrapping an NRF BLE connection message with an error flag and exception; the
 * constructor sets them independently, so IsError can be true while Error is null.
 */
using System;

using STM32Communications.Hid.Messages;

namespace STM32Communications.HidInterface.Events
{
    public class NRFBLEConnectionMessageEventArgs : EventArgs
    {
        public NRFBLEConnectionMessageEventArgs(NRFBLEConnectionMessage message, bool isError = false, Exception? error = null)
        {
            this.Message = message;
            this.IsError = isError;
            this.Error = error;
        }

        public NRFBLEConnectionMessage Message { get; }

        public bool IsError { get; }

        public Exception? Error { get; }
    }
}
