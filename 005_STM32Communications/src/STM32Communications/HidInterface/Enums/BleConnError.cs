namespace STM32Communications.HidInterface.Enums
{
    public enum BleConnError
    {
        NONE = 0,
    }
}
