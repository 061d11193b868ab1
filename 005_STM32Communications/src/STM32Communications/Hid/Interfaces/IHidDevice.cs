using HidSharp;
using HidSharp.Reports;

namespace STM32Communications.Hid.Interfaces
{
    /// <summary>
    /// The HID device the broker talks to (HidDeviceWrapper adapts HidSharp's HidDevice).
    /// </summary>
    public interface IHidDevice
    {
        int GetMaxInputReportLength();

        byte[] GetRawReportDescriptor();

        ReportDescriptor GetReportDescriptor();

        bool TryOpen(out HidStream pHidStream);
    }
}
