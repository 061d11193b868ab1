/*
 * Holds a Bluetooth device's address, name and numeric id, all set once by the constructor and
 * exposed read-only; the address is kept as an untyped object.
 */
namespace STM32Communications.Models
{
    public class BluetoothDevice
    {
        /// <summary>
        /// Six bytes, the size of a Bluetooth device address.
        /// </summary>
        public const int MacAddressLength = 6;

        private readonly object _macAddress;
        private readonly string _name;
        private readonly uint _id;

        public BluetoothDevice(object macAddress, string name, uint id)
        {
            _macAddress = macAddress;
            _name = name;
            _id = id;
        }

        public object MacAddress => _macAddress;
        public string Name => _name;
        public uint Id => _id;
    }
}
