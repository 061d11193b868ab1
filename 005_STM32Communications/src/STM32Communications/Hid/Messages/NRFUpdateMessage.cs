/*
 * Holds one NRF update command with its byte payload, passed around as a mutable message object.
 */
using System;

using STM32Communications.HidInterface.Enums;

namespace STM32Communications.Hid.Messages
{
    public class NRFUpdateMessage
    {
        public NRFUpdateMessage()
        {
        }

        public NRFUpdateMessage(NRFUpdateCommands command, byte[] data)
        {
            this.CommandID = command;
            // A null payload becomes an empty array, so readers of Data need no null check.
            this.Data = data ?? Array.Empty<byte>();
        }

        public NRFUpdateCommands CommandID { get; set; }

        public byte[] Data { get; set; } = Array.Empty<byte>();
    }
}
