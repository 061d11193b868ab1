/*
 * Maps a received NRF BLE connection message to a BluetoothDevice, or to null when the message is
 * null or its MAC address is invalid.
 */
using Zaltaria.NLogger;
using STM32Communications.Hid.Messages;
using STM32Communications.Models;
using static StringTable;

internal static class BluetoothDeviceExtensions
{
    public static BluetoothDevice? ToBluetoothDevice(this NRFBLEConnectionMessage nRFBLEConnectionMessage)
    {
        if(nRFBLEConnectionMessage is null)
        {
            return null;
        }
        // A null address, or any length other than BluetoothDevice.MacAddressLength, is rejected
        // after logging the actual length.
        if(nRFBLEConnectionMessage.MacAddress == null || nRFBLEConnectionMessage.MacAddress.Length != BluetoothDevice.MacAddressLength)
        {
            NLogger.Warn($"Wrong mac address format: {nRFBLEConnectionMessage.MacAddress?.Length}, expected {6}{GetString2(-1804185290)}", GetString2(-1804185298), 18);
            return null;
        }
        return new BluetoothDevice(nRFBLEConnectionMessage.MacAddress, nRFBLEConnectionMessage.Name, nRFBLEConnectionMessage.Id);
       
    }
}
