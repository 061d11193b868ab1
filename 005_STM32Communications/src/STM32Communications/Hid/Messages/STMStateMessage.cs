/*
 * Pairs an STM state command with an unsigned 32-bit state value; with no parameterless
 * constructor both must be given on creation, though either can be reassigned later.
 */
using Zaltaria.NLogger;

using STM32Communications.HidInterface.Enums;

namespace STM32Communications.Hid.Messages
{
    public class STMStateMessage
    {
        #region Constructors

        public STMStateMessage(STMStateCommands command, uint state)
        {
            this.CommandID = command;
            this.State = state;
        }

        #endregion Constructors

        #region Public Properties

        public STMStateCommands CommandID { get; set; }

        public uint State { get; set; }

        #endregion Public Properties
    }
}
