using HidSharp;
using HidSharp.Reports;
using STM32Communications.Hid.Interfaces;

/// <summary>
///    Adapter for the HidDevice class.
/// </summary>
/// <param name="pHidDevice">
///    The HidDevice to adapt.
/// </param>
internal sealed class HidDeviceWrapper(HidDevice pHidDevice) : IHidDevice
{
    /// <inheritdoc/>
    public int GetMaxInputReportLength() => pHidDevice.GetMaxInputReportLength();

    /// <inheritdoc/>
    public byte[] GetRawReportDescriptor() => pHidDevice.GetRawReportDescriptor();

    /// <inheritdoc/>
    public ReportDescriptor GetReportDescriptor() => pHidDevice.GetReportDescriptor();

    /// <inheritdoc/>
    public bool TryOpen(out HidStream pHidStream) => pHidDevice.TryOpen(out pHidStream);
}
