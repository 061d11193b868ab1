/*
 * Mutable holder for a firmware version as four unsigned parts (major, minor, patch and build).
 * Each part starts at 0 and is set through its property after the parameterless constructor runs.
 */
namespace STM32Communications.Models.Versions
{
    public class FirmwareVersionModel
    {
        private uint _major;
        private uint _minor;
        private uint _patch;
        private uint _build;

        public FirmwareVersionModel()
        {
        }

        public uint Major
        {
            get => _major;
            set => _major = value;
        }

        public uint Minor
        {
            get => _minor;
            set => _minor = value;
        }

        public uint Patch
        {
            get => _patch;
            set => _patch = value;
        }

        public uint Build
        {
            get => _build;
            set => _build = value;
        }
    }
}
