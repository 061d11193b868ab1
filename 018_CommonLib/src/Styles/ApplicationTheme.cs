using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using CommonLib.Utils;
using System.IO;
using CommonLib.Constants;
using System.Linq;

namespace CommonLib.Styles
{
    /// <summary>
    /// Class to set the apllication theme through program or read current Windows Theme
    /// </summary>
    public static class ApplicationTheme
    {
        /// <summary>
        /// Delegate to get notified when Application Theme changes through <see cref="SetApplicationTheme"/>
        /// </summary>
        public static event Action? ThemeChangeEvent;
        public enum Theme { Dark, Light, HighContrastWhite }

        public static Theme AppliedTheme { get; private set; }
        /// <summary>
        /// Sets the application theme from the current Windows theme by modifying the Resource Dictionary source of the application.
        /// This method might be used to get the resources required in the build after setting to the desired theme.
        /// </summary>
        public static void SetApplicationTheme()
        {
            var dictionary = System.Windows.Application.Current.Resources.MergedDictionaries;
            SetDictionary(dictionary);
        }

        /// <summary>
        /// This method sets the current Windows theme for a specific window.
        /// In this method, the theme of the specified window is updated by modifying the Resource Dictionary source based on the current Windows theme.
        /// </summary>
        /// <param name="window">The specific window for which the theme needs to be updated.</param>
        public static void SetWindowTheme(Window window)
        {
            var windowResources = window.Resources.MergedDictionaries;
            SetDictionary(windowResources);
        }

        /// <summary>
        /// This method sets the specified theme for a specific window.
        /// In this method, the theme of the specified window is updated by modifying the Resource Dictionary source based on the provided Theme enum value.
        /// </summary>
        /// <param name="window">The specific window for which the theme needs to be updated.</param>
        /// <param name="theme">Enum to specify dark or light</param>
        public static void SetWindowTheme(Window window, Theme theme)
        {
            var windowResources = window.Resources.MergedDictionaries;
            SetDictionary(windowResources, theme);
        }

        /// <summary>
        /// Both SetApplicationTheme and SetWindowTheme come through here. A null theme means the
        /// Windows settings decide the theme.
        /// </summary>
        private static void SetDictionary(Collection<ResourceDictionary> dictionary, Theme? theme = null)
        {
            var dictionaryPath = theme != null ? GetTheme(theme.Value) : GetThemeFromReg();
            var rd = new ResourceDictionary() { Source = dictionaryPath };
            // This matches either LightTheme.xaml or DarkTheme.xaml, so a switch replaces the
            // previous theme. Only the first match is removed.
            var existingDictionary = dictionary.FirstOrDefault(
                dict => dict.Source?.OriginalString.Contains("Theme.xaml") ?? false);

            if (existingDictionary != null)
            {
                var index = dictionary.IndexOf(existingDictionary);
                dictionary.RemoveAt(index);
            }

            // It is added last so its keys take precedence over earlier merged dictionaries.
            dictionary.Add(rd);
            // This is raised after the swap, so handlers read the new resources. It fires even
            // when the theme did not change.
            ThemeChangeEvent?.Invoke();
        }

        /// <summary>
        /// To get the KeyValue of a resource from ApplicationTheme.
        /// </summary>
        /// <param name="key">Key of Resource</param>
        /// <returns>The Value of resource.</returns>
        public static string? GetApplicationThemeResource(string key)
        {

            // This always resolves from the Windows settings, never from a theme set explicitly on
            // a window, and it updates AppliedTheme as a side effect. It returns null when the key
            // is absent.
            var rd = new ResourceDictionary() { Source = GetThemeFromReg() };
            string? color = null;

            if (rd.Contains(key))
            {
                // A colour resource yields text such as "#FF1E90FF", which is trimmed below to
                // "#1E90FF".
                color = rd[key]?.ToString();

                //Hex color string from WPF resource is 9 character long, representing Alpha, Red, Green, Blue. We remove 2 Alpha character.
                if (color != null && color.Length > 7)
                    color = color.Remove(1, 2);
            }

            return color;
        }

        private static Uri GetThemeFromReg()
        {
            Theme registryTheme = Theme.Light;
            // In high contrast the registry value is ignored and the window colour's luminance
            // decides. The weights sum to 1, so the value spans 0 to 255: black gives 0 (Dark),
            // white gives 255 (Light), and pure blue gives about 18 (Dark).
            if (SystemParameters.HighContrast)
            {
                Color userSelectedColor = SystemColors.WindowColor; // this is the user color set in Device settings page
                var isUserColorDark = (
                         userSelectedColor.R * 0.2126
                       + userSelectedColor.G * 0.7152
                       + userSelectedColor.B * 0.0722) < 128;

                if (isUserColorDark)
                    registryTheme = Theme.Dark;
            }
            else
            {
                var registryAppsThemeKeyValue = RegistryKeyUtil.GetCurrentUserRegistryValue(WindowsRegistryConstants.PersonalizeRegistryPath, WindowsRegistryConstants.AppsThemeRegistryValueName) ?? string.Empty;
                // A missing or unparsable value stays Light. Any parsed value other than 1 selects
                // Dark.
                if (int.TryParse(registryAppsThemeKeyValue, out var theme) && theme != 1)
                    registryTheme = Theme.Dark;
            }

            var themeUri = GetTheme(registryTheme);
            return themeUri;
        }

        /// <summary>
        /// Method to get inverted color from the specified hex color.
        /// </summary>
        /// <param name="hexColor">HEX color</param>
        /// <returns>Inverted color in HEX Format</returns>
        public static string GetInvertedHexColor(string hexColor)
        {
            int invertedColorCode;
            var color = System.Drawing.ColorTranslator.FromHtml(hexColor);
            // XOR flips the three RGB bytes and keeps alpha, so "#1E90FF" becomes "#E16F00".
            invertedColorCode = color.ToArgb() ^ 0xffffff;
            var invertedColor = System.Drawing.Color.FromArgb(invertedColorCode);
            var finalColorString = $"#{invertedColor.R:X2}{invertedColor.G:X2}{invertedColor.B:X2}";
            return finalColorString;
        }

        /// <summary>
        /// Method to Format <see cref="Color"/> into a CSS Color Hex code
        /// </summary>
        /// <param name="color">Color to convert</param>
        /// <returns>CSS Color Hex code</returns>
        public static string GetCSSColor(Color color)
        {
            // Alpha is dropped and only "#RRGGBB" is produced.
            return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        private static Uri GetTheme(Theme theme)
        {
            // Every URI lookup records the theme here, including lookups that only read a
            // resource.
            AppliedTheme = theme;
            Uri uriResourceDictionary = theme switch
            {
                Theme.Light => new Uri("/CommonLib;component/Styles/LightTheme.xaml", UriKind.Relative),
                Theme.Dark => new Uri("/CommonLib;component/Styles/DarkTheme.xaml", UriKind.Relative),
                _ => new Uri("/CommonLib;component/Styles/LightTheme.xaml", UriKind.Relative),
            };
            return uriResourceDictionary;
        }
    }
}
