/*
 * Event data for an STM state message plus an error flag and exception; all three are fixed at
 * construction, and the error fields default to false and null.
 */
using System;

using STM32Communications.Hid.Messages;

namespace STM32Communications.HidInterface.Events
{
    public class STMStateMessageEventArgs : EventArgs
    {
        public STMStateMessageEventArgs(STMStateMessage message, bool isError = false, Exception? error = null)
        {
            this.Message = message;
            this.IsError = isError;
            this.Error = error;
        }

        public STMStateMessage Message { get; }

        public bool IsError { get; }

        public Exception? Error { get; }
    }
}
