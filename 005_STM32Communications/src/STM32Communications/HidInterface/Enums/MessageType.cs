namespace STM32Communications.HidInterface.Enums
{
    /// <summary>
    /// The type byte of a protobuf report (byte 1 of the 63-byte frame). It is byte-valued so the
    /// broker can test a received byte with Enum.IsDefined.
    /// </summary>
    public enum MessageType : byte
    {
        UNDEFINED = 0,
        STM_VERSION_INFO = 1,
        STM_SERIAL_NUMBER = 2,
        STM_STATE = 3,
        STM_UTILS = 4,
        STM_BRAILLE_2_QWERTY = 5,
        NRF_VERSION_INFO = 6,
        NRF_SERIAL_NUMBER = 7,
        NRF_BLE_CONN = 8,
        NRF_UPDATE = 9,
    }
}
