/*
 * Holds a process-wide name, username, password and screen-reader flag in static fields. All three
 * strings start empty, so IsValid returns false until each has been set.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers
{
    using global::System;


    public static class DolphinSdk
    {
        private static string name = String.Empty;

        public static string Name
        {
            get => name;
            set => name = value;
        }

        private static string userName = String.Empty;

        public static string Username
        {
            get => userName;
            set => userName = value;
        }

        private static string passWord = String.Empty;

        public static string Password
        {
            get => passWord;
            set => passWord = value;
        }

        private static bool screenReaderRunning = false;
        public static bool ScreenReaderRunning { get => screenReaderRunning; set => screenReaderRunning = value; }

        /// <summary>
        /// Only the three strings are checked, and ScreenReaderRunning has no effect. A null or
        /// empty value in any one of them, for example Name = "", makes the result false.
        /// </summary>
        public static bool IsValid()
        {
            return !String.IsNullOrEmpty(Username) && !String.IsNullOrEmpty(Password) && !String.IsNullOrEmpty(Name);
        }
    }
}
