namespace STM32Communications.HidInterface.Enums
{
    /// <summary>
    /// Command IDs of the STM_UTILS message, as HidProtobuf sends them; 0xFF marks an error reply.
    /// </summary>
    public enum STMUtilsCommands : byte
    {
        GET_MODIFIER_KEYS_ENABLED = 0,
        SET_MODIFIER_KEYS_ENABLED = 1,
        NOTIFY_SYSTEM_EVENT = 2,
        STM_UTILS_ERROR = 0xFF,
    }
}
