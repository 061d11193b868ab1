/*
 * Holds the fields of one BLE connection command: the command, an id, a peer MAC address and name,
 * and, for failures, the failed command plus hardware and Zephyr error codes. Every value is a
 * plain get/set property with no validation, and MacAddressString renders the address for display.
 */
using STM32Communications.HidInterface.Enums;
using System.Linq;

namespace STM32Communications.Hid.Messages
{
    public class NRFBLEConnectionMessage
    {
        private NRFBleConnCommands _commandId;
        private uint _id;
        private NRFBleConnCommands _failedCommandId;
        private BleConnError _hwErrorCode;
        private int _zephyrErrorCode;
        /// <summary>
        /// Starts as six zero bytes, so a message built with the parameterless constructor still
        /// formats as a full address rather than as empty or Invalid.
        /// </summary>
        private byte[] _macAddress = new byte[6];
        private string _name = string.Empty;

        public NRFBLEConnectionMessage()
        {

        }

        public NRFBLEConnectionMessage(NRFBleConnCommands command, 
                                       byte[]? macAddress = null, 
                                       string name = "", 
                                       uint id = 0, 
                                       NRFBleConnCommands failedCommandID = NRFBleConnCommands.CONNECT,
                                       BleConnError hwErrorCode = BleConnError.NONE,
                                       int zephyrErrorCode = 0)
        {
            CommandID = command;
            // A null address is replaced with six zero bytes. A non-null array is stored by
            // reference, so later changes to the caller's array show through this message.
            MacAddress = macAddress ?? new byte[6];
            Name = name;
            Id = id;
            FailedCommandID = failedCommandID;
            HwErrorCode = hwErrorCode;
            ZephyrErrorCode = zephyrErrorCode;
        }

        public NRFBleConnCommands CommandID
        {
            get { return _commandId; }
            set { _commandId = value; }
        }

        public byte[] MacAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public uint Id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public NRFBleConnCommands FailedCommandID
        {
            get { return _failedCommandId; }
            set { _failedCommandId = value; }
        }

        public BleConnError HwErrorCode
        {
            get { return _hwErrorCode; }
            set { _hwErrorCode = value; }
        }

        public int ZephyrErrorCode
        {
            get { return _zephyrErrorCode; }
            set { _zephyrErrorCode = value; }
        }

        public string MacAddressString
        {
            get
            {
                // A null array gives an empty string, and any length other than six gives Invalid.
                // Otherwise each byte becomes two uppercase hex digits (10 becomes 0A), and the
                // six pairs are joined by colons into a 17-character string.
                if (MacAddress?.Length != 6) { return MacAddress == null ? "" : "Invalid"; }
                return string.Join(":", MacAddress.Select(b => b.ToString("X2")));
            }
        }
    }
}
