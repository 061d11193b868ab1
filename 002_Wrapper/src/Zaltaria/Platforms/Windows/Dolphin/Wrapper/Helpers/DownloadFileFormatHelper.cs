using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Properties;
using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers
{
    /// <summary>
    /// Static helper for setting and getting the Dolphin download file format
    /// </summary>
    public static class DownloadFileFormatHelper
    {
        /// <summary>
        /// Clears the download file format setting.
        /// </summary>
        public static void ClearDownloadFileFormat()
        {
            // Cleared as an empty string, which reads back as Unknown.
            Settings.Default.DownloadFileFormat = string.Empty;
            Settings.Default.Save();
        }

        /// <summary>
        /// Sets the download file format.
        /// </summary>
        /// <param name="fileFormat">The <see cref="FileFormatType"/> to set.</param>
        public static void SetDownloadFileFormat(FileFormatType fileFormat)
        {
            // Unknown is saved as empty, the same as ClearDownloadFileFormat, so "no choice" has
            // one stored form.
            Settings.Default.DownloadFileFormat = fileFormat == FileFormatType.Unknown ? string.Empty : fileFormat.ToString();
            Settings.Default.Save();
        }

        /// <summary>
        /// Gets the current download file format.
        /// </summary>
        /// <returns>The <see cref="FileFormatType"/>.</returns>
        public static FileFormatType GetDownloadFileFormat()
        {
            string downloadFileFormat = Settings.Default.DownloadFileFormat;
            FileFormatType fileType;

            try
            {
                // An empty or null setting makes Enum.Parse throw, and the catch turns that into
                // Unknown.
                fileType = (FileFormatType)Enum.Parse(typeof(FileFormatType), downloadFileFormat);
            }
            catch (Exception)
            {
                // Unlike the default-format helper, a bad stored value is not rewritten, so it
                // reads as Unknown every time.
                fileType = FileFormatType.Unknown;
            }


            return fileType;
        }
    }
}
