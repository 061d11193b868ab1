using System;
using System.Runtime.CompilerServices;
using NLog;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events.Args {
    /// <summary>
    /// Class that holds the logging information.
    /// </summary>
    public class LoggingEventArgs : EventArgs {
        /// <summary>
        /// The setters are private and only the constructor assigns, so values stay fixed once the
        /// event is raised.
        /// </summary>
        private LogLevel _level;
        private string _message;
        private Exception? _exception;
        private string _filePath;
        private int _lineNumber;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoggingEventArgs"/> class.
        /// </summary>
        /// <param name="logLevel">
        /// Proposed log level of the message.
        /// </param>
        /// <param name="message">
        /// Message that needs to be logged.
        /// </param>
        /// <param name="exception">
        /// Exception related to the message, if any.
        /// </param>
        /// <param name="filePath">
        /// Path of the source file that raised the message.
        /// </param>
        /// <param name="lineNumber">
        /// Line number in the source file that raised the message.
        /// </param>
        public LoggingEventArgs(LogLevel logLevel, string message, Exception? exception = null, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0) {
            _level = logLevel;
            _message = message;
            _exception = exception;
            // When filePath and lineNumber are omitted, the compiler fills in the calling site. A
            // helper that builds these args on another's behalf reports its own location unless it
            // forwards both values.
            _filePath = filePath;
            _lineNumber = lineNumber;
        }

        /// <summary>
        /// Gets the <see cref="LogLevel"/>.
        /// </summary>
        public LogLevel Level { get => _level; private set => _level = value; }

        /// <summary>
        /// Gets the message that needs to be logged.
        /// </summary>
        public string Message { get => _message; private set => _message = value; }

        /// <summary>
        /// Gets the exception related to the message, if any.
        /// </summary>
        public Exception? Exception { get => _exception; private set => _exception = value; }

        /// <summary>
        /// Gets the path of the source file that raised the message.
        /// </summary>
        public string FilePath { get => _filePath; private set => _filePath = value; }

        /// <summary>
        /// Gets the line number in the source file that raised the message.
        /// </summary>
        public int LineNumber { get => _lineNumber; private set => _lineNumber = value; }
    }
}
