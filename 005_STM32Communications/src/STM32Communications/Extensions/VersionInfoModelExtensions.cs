/*
 * Turns a version-info model into a System.Version built from its firmware numbers, or into its
 * hardware product name, and returns null or an empty string when the needed part is missing.
 */
using STM32Communications.Models.Versions;

namespace STM32Communications.Extensions
{
    public static class VersionInfoModelExtensions
    {
        public static Version? ToVersion(this VersionInfoModel? versionInfo)
        {
            if (versionInfo == null) { return null; }
            // Version's four-argument constructor takes major, minor, build and revision, so Patch
            // lands in Version.Build and Build lands in Version.Revision.
            return new Version((int)versionInfo.FirmwareVersion.Major,
                        (int)versionInfo.FirmwareVersion.Minor,
                        (int)versionInfo.FirmwareVersion.Patch,
                        (int)versionInfo.FirmwareVersion.Build);
        }

        public static string ToModelName(this VersionInfoModel? versionInfo)
        {
            if (versionInfo?.HardwareVersion == null) { return string.Empty; }
            return versionInfo.HardwareVersion.ProductName;
        }
    }
}
