namespace STM32Communications.HidInterface.Enums
{
    /// <summary>
    /// Command IDs of the NRF_BLE_CONN message. The requests carry the numbers BluetoothHidBridge
    /// sends; each reply follows its request.
    /// </summary>
    public enum NRFBleConnCommands : uint
    {
        CONNECT = 0,
        CONN_CONNECTED = 1,
        DISCONNECT = 2,
        CONN_DISCONNECTED = 3,
        ADD_DEVICE = 4,
        CANCEL_ADD_DEVICE = 5,
        ACTIVATE_CONN = 6,
        NEW_ACTIVE_CONN = 7,
        REMOVED_ACTIVE_CONN = 8,
        ADVERTISEMENT_TIMEDOUT = 9,
        PAIRED = 10,
        PERMANENTLY_REMOVE = 11,
        CONN_PERMANENTLY_REMOVED = 12,
        GET_COM_MAC_ADDR = 13,
        SET_COM_MAC_ADDR = 14,
        GET_ADVERTISING_NAME = 15,
        ADVERTISING_NAME = 16,
        PAIRING_SUCCESSFUL = 17,
        RECONNECT_DEVICES = 18,
        END_RECONNECT_DEVICES = 19,
        START_FIRST_SCAN = 20,
        END_FIRST_SCAN = 21,
        UNPAIR_ALL = 22,
        PAIRING_FAILED = 23,
        GET_DEVICE_NAME = 24,
        CONNECTED_DEVICE_NAME = 25,
        GET_PAIRED_DEVICES_LIST = 27,
        PAIRED_DEVICES_LIST_DONE = 28,
        NRF_BLE_CONN_ERROR = 0xFF,
    }
}
