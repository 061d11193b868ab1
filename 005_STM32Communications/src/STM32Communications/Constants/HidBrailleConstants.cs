namespace STM32Communications.Constants
{
    public static class HidBrailleConstants
    {
        /// <summary>
        /// The chord bit of a braille keyboard dot usage: dot n (0x200 + n) gives 1 &lt;&lt; (n - 1), so
        /// dot 1 is 0x01 and dot 6 is 0x20.
        /// </summary>
        public static int KeyCodeToKeyMask(int keyCode) =>
            1 << (keyCode - HidPageUsageBrailleConstants.BRAILLE_KEYBOARD_DOT_1);
    }
}
