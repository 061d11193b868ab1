using HidSharp;
using HidSharp.Reports;
using Zaltaria.NLogger;
using STM32Communications.Hid.Interfaces;
using STM32Communications.HidInterface.Structs;

/// <summary>
/// Finds the device's protobuf interface among the HID devices: the one whose report
/// descriptor has the 63-byte output report that ProtobufMessage frames (report ID 9, the
/// protocol version in the frame's first byte).
/// </summary>
internal sealed class HidProtobufDeviceFactory : IHidProtobufDeviceFactory
{
    private const byte ProtobufReportId = 9;

    /// <inheritdoc/>
    public IHidDevice? CreateProtobufDevice()
    {
        foreach (HidDevice device in DeviceList.Local.GetHidDevices())
        {
            try
            {
                if (device.GetReportDescriptor().TryGetReport(ReportType.Output, ProtobufReportId, out Report report)
                    && report.Length == ProtobufMessage.MaxMessageSize)
                {
                    return new HidDeviceWrapper(device);
                }
            }
            catch (Exception e)
            {
                NLogger.Debug($"Skipping HID device {device.DevicePath}: {e.Message}");
            }
        }
        return null;
    }
}
