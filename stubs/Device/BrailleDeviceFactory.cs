// Stand-in for HidProtobufDeviceFactory: hands out the device stand-in instead of looking for the
// real device among the HID devices (null: no device plugged in).
using STM32Communications.Hid.Interfaces;

namespace DeviceStandIn;

public sealed class BrailleDeviceFactory(BrailleDevice? device) : IHidProtobufDeviceFactory
{
    public IHidDevice? CreateProtobufDevice() => device;
}
