/*
 * Pairs a firmware version with a hardware version and exposes both read-only; neither can be
 * replaced after construction.
 */
using STM32Communications.Models.Versions;
namespace STM32Communications.Models.Versions;


public class VersionInfoModel
{
    private readonly FirmwareVersionModel _firmwareVersion;
    private readonly HardwareVersionModel _hardwareVersion;

    public VersionInfoModel(FirmwareVersionModel firmwareVersion, HardwareVersionModel hardwareVersion)
    {
        _firmwareVersion = firmwareVersion;
        _hardwareVersion = hardwareVersion;
    }

    /// <summary>
    /// Without a hardware version, a default-constructed HardwareVersionModel is used, so this
    /// constructor never leaves HardwareVersion null.
    /// </summary>
    public VersionInfoModel(FirmwareVersionModel firmwareVersion)
    {
        _firmwareVersion = firmwareVersion;
        _hardwareVersion = new HardwareVersionModel();
    }

    public FirmwareVersionModel FirmwareVersion => _firmwareVersion;

    public HardwareVersionModel HardwareVersion => _hardwareVersion;

}
