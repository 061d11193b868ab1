/*
 * Stores the default file format in application Settings as the enum member's name and reads it
 * back. GetDefaultFileFormat falls back to Audio whenever the stored text fails to parse, such as
 * empty or misspelled text, and saves that fallback back to Settings.
 */
using System;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Properties;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers
{
    /// <summary>
    /// Static helper for setting and getting the default Dolphin file format
    /// </summary>
    public static class DefaultFileFormatHelper
    {
        public static void SetDefaultFileFormat(FileFormatType fileFormat)
        {
            Settings.Default.DefaultFileFormat = fileFormat.ToString();
            Settings.Default.Save();
        }

        public static FileFormatType GetDefaultFileFormat()
        {
            var defaultFileFormat = Settings.Default.DefaultFileFormat;
            var defaultType = FileFormatType.Audio;

            try
            {
                // Enum.Parse is case-sensitive and throws on empty text, so a stored "audio" or ""
                // ends up as Audio. A numeric string such as "7" still parses, even when no named
                // member has that value.
                defaultType = (FileFormatType)Enum.Parse(typeof(FileFormatType), defaultFileFormat);
            }
            catch (Exception)
            {
                // Saving the fallback means the next read parses "Audio" directly instead of
                // failing again.
                Settings.Default.DefaultFileFormat = defaultType.ToString();
                Settings.Default.Save();
            }


            return defaultType;
        }

    }
}
