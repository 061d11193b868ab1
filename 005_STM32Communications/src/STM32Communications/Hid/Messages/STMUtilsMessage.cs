/*
 * Bundles an STM utility command with a modifier-key flag and an unsigned 32-bit system event
 * value, all required by the single constructor and settable afterwards.
 */
using STM32Communications.HidInterface.Enums;

namespace STM32Communications.Hid.Messages
{
    public class STMUtilsMessage
    {
        #region Constructors

        public STMUtilsMessage(STMUtilsCommands command, bool modifierKeysEnabled, uint systemEvents)
        {
            this.CommandID = command;
            this.ModifierKeysEnabled = modifierKeysEnabled;
            // The plural parameter systemEvents is stored in the singular property SystemEvent.
            this.SystemEvent = systemEvents;
        }

        #endregion Constructors

        #region Public Properties

        public STMUtilsCommands CommandID { get; set; }

        public bool ModifierKeysEnabled { get; set; }

        public uint SystemEvent { get; set; }

        #endregion Public Properties
    }
}
