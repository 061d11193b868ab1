namespace STM32Communications.Hid.Interfaces
{
    public interface IHidProtobufDeviceFactory
    {
        /// <summary>
        /// Finds the device that carries the protobuf reports; null when none is plugged in.
        /// </summary>
        IHidDevice? CreateProtobufDevice();
    }
}
