/*
 * Key names as strings, in the format of the web KeyboardEvent.code values: letters are KeyA to
 * KeyZ and top-row digits are Digit0 to Digit9. Each member is const, so its value is copied into
 * every assembly that uses it at compile time. Changing a value therefore needs those assemblies
 * rebuilt.
 */
namespace CommonLib.Models
{
    public static class KeyCode
    {
        /// <summary>
        /// The member names are bare letters, but the values carry the Key prefix, so comparisons
        /// must use the value and not the member name.
        /// </summary>
        public const string A = "KeyA";
        public const string B = "KeyB";
        public const string C = "KeyC";
        public const string D = "KeyD";
        public const string E = "KeyE";
        public const string F = "KeyF";
        public const string G = "KeyG";
        public const string H = "KeyH";
        public const string I = "KeyI";
        public const string J = "KeyJ";
        public const string K = "KeyK";
        public const string L = "KeyL";
        public const string M = "KeyM";
        public const string N = "KeyN";
        public const string O = "KeyO";
        public const string P = "KeyP";
        public const string Q = "KeyQ";
        public const string R = "KeyR";
        public const string S = "KeyS";
        public const string T = "KeyT";
        public const string U = "KeyU";
        public const string V = "KeyV";
        public const string W = "KeyW";
        public const string X = "KeyX";
        public const string Y = "KeyY";
        public const string Z = "KeyZ";
        /// <summary>
        /// C# names cannot start with a digit, hence D0 to D9. The member D above is the letter key
        /// KeyD, not a digit.
        /// </summary>
        public const string D0 = "Digit0";
        public const string D1 = "Digit1";
        public const string D2 = "Digit2";
        public const string D3 = "Digit3";
        public const string D4 = "Digit4";
        public const string D5 = "Digit5";
        public const string D6 = "Digit6";
        public const string D7 = "Digit7";
        public const string D8 = "Digit8";
        public const string D9 = "Digit9";
        /// <summary>
        /// Function keys stop at F12.
        /// </summary>
        public const string F1 = "F1";
        public const string F2 = "F2";
        public const string F3 = "F3";
        public const string F4 = "F4";
        public const string F5 = "F5";
        public const string F6 = "F6";
        public const string F7 = "F7";
        public const string F8 = "F8";
        public const string F9 = "F9";
        public const string F10 = "F10";
        public const string F11 = "F11";
        public const string F12 = "F12";
        /// <summary>
        /// These are the only named keys covered: there is no Space, Tab, modifier or numpad entry.
        /// </summary>
        public const string Escape = "Escape";
        public const string Enter = "Enter";
        public const string ArrowUp = "ArrowUp";
        public const string ArrowDown = "ArrowDown";
        public const string ArrowLeft = "ArrowLeft";
        public const string ArrowRight = "ArrowRight";

    }
}
