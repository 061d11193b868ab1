using K = STM32Communications.Constants.HidUsageKeyboardConstants;

namespace STM32Communications.Constants
{
    /// <summary>
    /// The keyboard usages BrailleToKeyCode puts in its tables, as bytes (the values of
    /// HidUsageKeyboardConstants).
    /// </summary>
    public static class HidKeyCode
    {
        public const byte HID_KEY_A = K.HID_KEYBOARD_A;
        public const byte HID_KEY_B = K.HID_KEYBOARD_B;
        public const byte HID_KEY_C = K.HID_KEYBOARD_C;
        public const byte HID_KEY_D = K.HID_KEYBOARD_D;
        public const byte HID_KEY_E = K.HID_KEYBOARD_E;
        public const byte HID_KEY_F = K.HID_KEYBOARD_F;
        public const byte HID_KEY_G = K.HID_KEYBOARD_G;
        public const byte HID_KEY_H = K.HID_KEYBOARD_H;
        public const byte HID_KEY_I = K.HID_KEYBOARD_I;
        public const byte HID_KEY_J = K.HID_KEYBOARD_J;
        public const byte HID_KEY_K = K.HID_KEYBOARD_K;
        public const byte HID_KEY_L = K.HID_KEYBOARD_L;
        public const byte HID_KEY_M = K.HID_KEYBOARD_M;
        public const byte HID_KEY_N = K.HID_KEYBOARD_N;
        public const byte HID_KEY_O = K.HID_KEYBOARD_O;
        public const byte HID_KEY_P = K.HID_KEYBOARD_P;
        public const byte HID_KEY_Q = K.HID_KEYBOARD_Q;
        public const byte HID_KEY_R = K.HID_KEYBOARD_R;
        public const byte HID_KEY_S = K.HID_KEYBOARD_S;
        public const byte HID_KEY_T = K.HID_KEYBOARD_T;
        public const byte HID_KEY_U = K.HID_KEYBOARD_U;
        public const byte HID_KEY_V = K.HID_KEYBOARD_V;
        public const byte HID_KEY_W = K.HID_KEYBOARD_W;
        public const byte HID_KEY_X = K.HID_KEYBOARD_X;
        public const byte HID_KEY_Y = K.HID_KEYBOARD_Y;
        public const byte HID_KEY_Z = K.HID_KEYBOARD_Z;
        public const byte HID_KEY_1 = K.HID_KEYBOARD_1;
        public const byte HID_KEY_2 = K.HID_KEYBOARD_2;
        public const byte HID_KEY_3 = K.HID_KEYBOARD_3;
        public const byte HID_KEY_4 = K.HID_KEYBOARD_4;
        public const byte HID_KEY_5 = K.HID_KEYBOARD_5;
        public const byte HID_KEY_6 = K.HID_KEYBOARD_6;
        public const byte HID_KEY_7 = K.HID_KEYBOARD_7;
        public const byte HID_KEY_8 = K.HID_KEYBOARD_8;
        public const byte HID_KEY_9 = K.HID_KEYBOARD_9;
        public const byte HID_KEY_0 = K.HID_KEYBOARD_0;
        public const byte HID_KEY_F1 = K.HID_KEYBOARD_F1;
        public const byte HID_KEY_F2 = K.HID_KEYBOARD_F2;
        public const byte HID_KEY_F3 = K.HID_KEYBOARD_F3;
        public const byte HID_KEY_F4 = K.HID_KEYBOARD_F4;
        public const byte HID_KEY_F5 = K.HID_KEYBOARD_F5;
        public const byte HID_KEY_F6 = K.HID_KEYBOARD_F6;
        public const byte HID_KEY_F7 = K.HID_KEYBOARD_F7;
        public const byte HID_KEY_F8 = K.HID_KEYBOARD_F8;
        public const byte HID_KEY_F9 = K.HID_KEYBOARD_F9;
        public const byte HID_KEY_F10 = K.HID_KEYBOARD_F10;
        public const byte HID_KEY_F11 = K.HID_KEYBOARD_F11;
        public const byte HID_KEY_F12 = K.HID_KEYBOARD_F12;
        public const byte HID_KEY_TAB = K.HID_KEYBOARD_TAB;
    }
}
