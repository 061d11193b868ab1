namespace STM32Communications.STM32.Interfaces
{
    /// <summary>
    /// The system event a program stored for the device to be told about.
    /// </summary>
    public enum SystemEventType
    {
        Shutdown = 0,
        Restart = 1,
        Logout = 2,
        Unknown = 3,
    }
}
