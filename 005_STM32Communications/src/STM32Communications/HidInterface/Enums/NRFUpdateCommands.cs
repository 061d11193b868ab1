namespace STM32Communications.HidInterface.Enums
{
    /// <summary>
    /// Command IDs of the NRF_UPDATE message. NrfUpdateHandler broadcasts 0 to 6 and fails on the
    /// cancel and error commands.
    /// </summary>
    public enum NRFUpdateCommands : uint
    {
        PREPARE_NRF = 0,
        NRF_READY = 1,
        RESET_NRF = 2,
        SMP_DATA_PACKET = 3,
        CONFIRMATION_TOKEN = 4,
        CANCEL_UPDATE = 7,
        NRF_UPDATE_ERROR = 0xFF,
    }
}
