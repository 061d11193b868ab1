using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models {
    /// <summary>
    /// Stores information about a supported book format.
    /// </summary>
    public class FileFormatInformation {
        /// <summary>
        /// Book format, e.g. "ePub3-DAISY".
        /// </summary>
        private string _bookFormat;
        /// <summary>
        /// The mime-type of the book format.
        /// </summary>
        private string _mimeType;
        /// <summary>
        /// Format type.
        /// </summary>
        private FileFormatType _formatType;
        /// <summary>
        /// File type.
        /// </summary>
        private FileType _fileType;

        /// <summary>
        /// All four values are stored as given. The strings are not checked for null or empty, and
        /// the casts that produce the enum values are not range-checked here.
        /// </summary>
        public FileFormatInformation(string bookFormat, string mimeType, FileFormatType formatType, FileType fileType) {
            _bookFormat = bookFormat;
            _mimeType = mimeType;
            _formatType = formatType;
            _fileType = fileType;
        }

        /// <summary>
        /// Gets or sets the book format, e.g. "ePub3-DAISY".
        /// </summary>
        public string BookFormat {
            // Every property is settable. Code holding an instance can see its format details
            // change if another holder updates them.
            get { return _bookFormat; }
            set { _bookFormat = value; }
        }

        /// <summary>
        /// Gets or sets the mime-type of the book format.
        /// </summary>
        public string MimeType {
            get { return _mimeType; }
            set { _mimeType = value; }
        }

        /// <summary>
        /// Gets or sets the format type.
        /// </summary>
        public FileFormatType FormatType {
            get { return _formatType; }
            set { _formatType = value; }
        }

        /// <summary>
        /// Gets or sets the file type.
        /// </summary>
        public FileType FileType {
            get { return _fileType; }
            set { _fileType = value; }
        }
    }
}
