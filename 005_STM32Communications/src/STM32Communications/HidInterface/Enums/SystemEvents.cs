namespace STM32Communications.HidInterface.Enums
{
    /// <summary>
    /// The system event an STM_UTILS NOTIFY_SYSTEM_EVENT message tells the device about.
    /// </summary>
    public enum SystemEvents : uint
    {
        UNKNOWN_EVENT = 0,
        SYSTEM_OFF = 1,
        SYSTEM_RESTART = 2,
        SYSTEM_LOGOFF = 3,
        SYSTEM_LOCK = 4,
    }
}
