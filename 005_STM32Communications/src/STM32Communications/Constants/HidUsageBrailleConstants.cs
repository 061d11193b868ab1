/*
 * Repeats the braille keyboard dot and space usage IDs under HID_-prefixed names, with values
 * identical to BRAILLE_KEYBOARD_DOT_1 through BRAILLE_KEYBOARD_SPACE in
 * HidPageUsageBrailleConstants, so values from either class compare equal.
 */
namespace STM32Communications.Constants
{
    public class HidUsageBrailleConstants
    {
        public const int HID_BRAILLE_KEYBOARD_DOT_1 = 0x201;    /* Momentary */
        public const int HID_BRAILLE_KEYBOARD_DOT_2 = 0x202;    /* Momentary */
        public const int HID_BRAILLE_KEYBOARD_DOT_3 = 0x203;    /* Momentary */
        public const int HID_BRAILLE_KEYBOARD_DOT_4 = 0x204;    /* Momentary */
        public const int HID_BRAILLE_KEYBOARD_DOT_5 = 0x205;    /* Momentary */
        public const int HID_BRAILLE_KEYBOARD_DOT_6 = 0x206;    /* Momentary */
        public const int HID_BRAILLE_KEYBOARD_DOT_7 = 0x207;    /* Momentary */
        public const int HID_BRAILLE_KEYBOARD_DOT_8 = 0x208;    /* Momentary */
        /// <summary>
        /// Unlike the page constants, this class has no left-space or right-space usage.
        /// </summary>
        public const int HID_BRAILLE_KEYBOARD_SPACE = 0x209;    /* Momentary */
    }
}
