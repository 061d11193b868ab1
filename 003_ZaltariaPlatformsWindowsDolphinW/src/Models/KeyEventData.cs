namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models {
    /// <summary>
    /// Model class for transferring a keyboard event across publications.
    /// </summary>
    public class KeyEventData {
        /// <summary>
        /// Backing field for 'key'.
        /// </summary>
        private string _key = string.Empty;
        /// <summary>
        /// Backing field for 'code'.
        /// </summary>
        private string _code = string.Empty;
        /// <summary>
        /// Backing field for 'shiftKey'.
        /// </summary>
        private bool _shiftKey;
        /// <summary>
        /// Backing field for 'ctrlKey'.
        /// </summary>
        private bool _ctrlKey;
        /// <summary>
        /// Backing field for 'altKey'.
        /// </summary>
        private bool _altKey;
        /// <summary>
        /// Backing field for 'metaKey'.
        /// </summary>
        private bool _metaKey;

        /// <summary>
        /// Gets or sets the value of the 'key' property.
        /// </summary>
        public string Key {
            // The quoted names in these comments match the property names of a browser keyboard
            // event. With no constructor, a new instance has empty Key and Code and all modifiers
            // false. The setters still accept null.
            get => _key;
            set => _key = value;
        }

        /// <summary>
        /// Gets or sets the value of the 'code' property.
        /// </summary>
        public string Code {
            get => _code;
            set => _code = value;
        }

        /// <summary>
        /// Gets or sets the value of the 'shiftKey' property.
        /// </summary>
        public bool ShiftKey {
            // The modifier flags are independent, so any combination may be set, including none.
            get => _shiftKey;
            set => _shiftKey = value;
        }

        /// <summary>
        /// Gets or sets the value of the 'ctrlKey' property.
        /// </summary>
        public bool CtrlKey {
            get => _ctrlKey;
            set => _ctrlKey = value;
        }

        /// <summary>
        /// Gets or sets the value of the 'altKey' property.
        /// </summary>
        public bool AltKey {
            get => _altKey;
            set => _altKey = value;
        }

        /// <summary>
        /// Gets or sets the value of the 'metaKey' property.
        /// </summary>
        public bool MetaKey {
            get => _metaKey;
            set => _metaKey = value;
        }
    }
}
