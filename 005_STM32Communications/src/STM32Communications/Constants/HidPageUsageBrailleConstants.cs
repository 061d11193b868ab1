/*
 * Names the integer usage IDs of the braille-display usage set so other code can compare report
 * fields with named values instead of raw numbers. The IDs fall in four bands: collection and
 * report-data usages from 0x00 to 0x07, router sets from 0xFA to 0xFC, router keys at 0x100 and
 * 0x101, and momentary buttons from 0x200 upward. Nothing is defined in the gaps between the
 * bands. Every member is a const, so its value is copied into each assembly that uses it, and a
 * change here reaches callers only after they are rebuilt.
 */
namespace STM32Communications.Constants
{
    /// <summary>
    /// Holds only const members, so an instance carries no data; refer to the values through the
    /// class name.
    /// </summary>
    public class HidPageUsageBrailleConstants
    {
        public const int UNDEFINED                      = 0x00;     /* Reserved */
        public const int BRAILLE_DISPLAY                = 0x01;     /* Application Collection */
        public const int BRAILLE_ROW                    = 0x02;     /* Logical Collection */
        public const int EIGHT_DOT_BRAILLE_CELL         = 0x03;     /* Logical Collection */
        public const int SIX_DOT_BRAILLE_CELL           = 0x04;     /* Logical Collection */
        public const int NUMBER_OF_BRAILLE_CELLS        = 0x05;     /* Return Data */
        public const int SCREEN_READER_CONTROL          = 0x06;     /* Report Data* */
        public const int SCREEN_READER_IDENTIFIER       = 0x07;     /* Report Data* */

        // Router Keys
        public const int ROUTER_SET_1                   = 0xFA;     //250
        public const int ROUTER_SET_2                   = 0xFB;     //251
        public const int ROUTER_SET_3                   = 0xFC;     //252
        /// <summary>
        /// Router key usages jump from the 0xFA to 0xFC router-set band straight to 0x100, which
        /// leaves 0xFD to 0xFF unassigned here.
        /// </summary>
        public const int ROUTER_KEY                     = 0x100;    //256
        public const int ROW_ROUTER_KEY                 = 0x101;    //257

        /// <summary>
        /// Button usages are numbered from this base, so each keyboard dot below is the base plus
        /// its dot number: dot 5 is 0x200 + 5 = 0x205.
        /// </summary>
        public const int BRAILLE_BUTTONS                = 0x200;    /* Momentary */
        // Braille Keyboard
        public const int BRAILLE_KEYBOARD_DOT_1         = 0x201;    /* Momentary */
        public const int BRAILLE_KEYBOARD_DOT_2         = 0x202;    /* Momentary */
        public const int BRAILLE_KEYBOARD_DOT_3         = 0x203;    /* Momentary */
        public const int BRAILLE_KEYBOARD_DOT_4         = 0x204;    /* Momentary */
        public const int BRAILLE_KEYBOARD_DOT_5         = 0x205;    /* Momentary */
        public const int BRAILLE_KEYBOARD_DOT_6         = 0x206;    /* Momentary */
        public const int BRAILLE_KEYBOARD_DOT_7         = 0x207;    /* Momentary */
        public const int BRAILLE_KEYBOARD_DOT_8         = 0x208;    /* Momentary */
        /// <summary>
        /// The space keys follow dot 8 at 0x209 to 0x20B, so a range check of 0x201 to 0x208
        /// selects the dots alone.
        /// </summary>
        public const int BRAILLE_KEYBOARD_SPACE         = 0x209;    /* Momentary */
        public const int BRAILLE_KEYBOARD_LEFT_SPACE    = 0x20A;    /* Momentary */
        public const int BRAILLE_KEYBOARD_RIGHT_SPACE   = 0x20B;    /* Momentary */

        public const int BRAILLE_FACE_CONTROLS          = 0x20C;    /* Momentary */
        public const int BRAILLE_LEFT_CONTROLS          = 0x20D;    /* Momentary */
        public const int BRAILLE_RIGHT_CONTROLS         = 0x20E;    /* Momentary */
        public const int BRAILLE_TOP_CONTROLS           = 0x20F;    /* Momentary */
        /// <summary>
        /// Joystick and D-pad each take five consecutive IDs in the order center, up, down, left,
        /// right, so a direction has the same offset from its center in both groups: down is center
        /// + 2 in each.
        /// </summary>
        public const int BRAILLE_JOYSTICK_CENTER        = 0x210;    /* Momentary */
        public const int BRAILLE_JOYSTICK_UP            = 0x211;    /* Momentary */
        public const int BRAILLE_JOYSTICK_DOWN          = 0x212;    /* Momentary */
        public const int BRAILLE_JOYSTICK_LEFT          = 0x213;    /* Momentary */
        public const int BRAILLE_JOYSTICK_RIGHT         = 0x214;    /* Momentary */
        public const int BRAILLE_DPAD_CENTER            = 0x215;    /* Momentary */
        public const int BRAILLE_DPAD_UP                = 0x216;    /* Momentary */
        public const int BRAILLE_DPAD_DOWN              = 0x217;    /* Momentary */
        public const int BRAILLE_DPAD_LEFT              = 0x218;    /* Momentary */
        public const int BRAILLE_DPAD_RIGHT             = 0x219;    /* Momentary */
        public const int BRAILLE_PAN_LEFT               = 0x21A;    /* Momentary */
        public const int BRAILLE_PAN_RIGHT              = 0x21B;    /* Momentary */
        public const int BRAILLE_ROCKER_UP              = 0x21C;    /* Momentary */
        public const int BRAILLE_ROCKER_DOWN            = 0x21D;    /* Momentary */
        public const int BRAILLE_ROCKER_PRESS           = 0x21E;    /* Momentary */


    }
}
