namespace STM32Communications.HidInterface.Enums
{
    public enum STMStateCommands : byte
    {
        REQUEST_STATE_CHANGE = 0,
        STM_STATE_BIT_FIELD = 1,
        STM_STATE_DATA_SPACE = 2,
        STM_STATE_IO_SPACE = 3,
        STM_ADDRESS_SPACE = 4,
        STM_STATE_ERROR = 0xFF,
    }
}
