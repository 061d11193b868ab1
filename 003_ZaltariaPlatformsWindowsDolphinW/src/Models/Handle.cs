using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models {
    /// <summary>
    /// Immutable after construction because both setters are private.
    /// </summary>
    public class Handle {
        /// <summary>
        /// The ID of the Handle.
        /// </summary>
        private uint _id;
        /// <summary>
        /// The type of the Handle.
        /// </summary>
        private HandleType _type;

        public Handle(uint id, HandleType type) {
            Id = id;
            Type = type;
        }

        public Handle(CliHandle handle) {
            Id = handle.id;
            // The native type is cast without a range check, so an unknown value yields an
            // undefined HandleType.
            Type = (HandleType)handle.type;
        }

        /// <summary>
        /// Gets the ID of the Handle.
        /// </summary>
        public uint Id { get => _id; private set => _id = value; }

        /// <summary>
        /// Gets the type of the Handle.
        /// </summary>
        public HandleType Type { get => _type; private set => _type = value; }
    }
}
