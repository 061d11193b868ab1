/*
 * Wraps NLog in a static class that sends messages to three named loggers, each bound by rules to
 * a rolling file target, a UDP viewer target, or both. Callers can call UseDebugConfiguration
 * first to send Trace and above to both targets. Otherwise the private Log installs a file-only
 * configuration for Info and above the first time it finds none. Every message goes through that
 * private Log, which attaches the caller's file and line plus the class and method taken from the
 * stack. APP_NAME, UDP_PORT and IS_APP are read only when a configuration is built, so set them
 * before that.
 */
using System;
using System.Runtime.CompilerServices;
using NLog;
using NLog.Config;
using NLog.Targets;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Zaltaria.NLogger
{
    public static class NLogger
    {
        // Configure logger
        private static readonly Logger LOGGER_FILE = LogManager.GetLogger(nameof(LOGGER_FILE));
        private static readonly Logger LOGGER_VIEWER = LogManager.GetLogger(nameof(LOGGER_VIEWER));
        /// <summary>
        /// The combined logger, used by every level helper and by the public Log when the target is
        /// DEFAULT.
        /// </summary>
        private static readonly Logger LOGGER_FILE_VIEWER = LogManager.GetLogger(nameof(LOGGER_FILE_VIEWER));

        public static string APP_NAME { get; set; } = nameof(APP_NAME);
        public static string UDP_PORT { get; set; } = "9999";
        public static bool IS_APP { get; set; } = true;

        public static void UseDebugConfiguration()
        {
            LoggingConfiguration _loggingConfig = new();
            FileTarget fileTarget = GetLogFileTarget();
            NLogViewerTarget viewerTarget = new NLogViewerTarget(nameof(viewerTarget)) { Address = "udp4://127.0.0.1:" + UDP_PORT, IncludeSourceInfo = true };

            var _logLevel = LogLevel.Trace;
            _loggingConfig.AddRule(_logLevel, LogLevel.Fatal, viewerTarget, LOGGER_VIEWER.Name);
            // The combined logger gets a rule for each target, so its messages reach both the
            // viewer and the file.
            _loggingConfig.AddRule(_logLevel, LogLevel.Fatal, viewerTarget, LOGGER_FILE_VIEWER.Name);
            _loggingConfig.AddRule(_logLevel, LogLevel.Fatal, fileTarget, LOGGER_FILE.Name);
            _loggingConfig.AddRule(_logLevel, LogLevel.Fatal, fileTarget, LOGGER_FILE_VIEWER.Name);

            // Assigning replaces any configuration already installed, including the default one.
            LogManager.Configuration = _loggingConfig;
        }
        
        /// <summary>
        /// The target enum only picks which named logger to use; the rules in the active
        /// configuration decide where output actually goes.
        /// </summary>
        public static void Log(LogLevel level, string message, NLogTarget LogTarget = NLogTarget.DEFAULT, Exception? exception = null, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            Logger _logger = GetLogger(LogTarget);
            Log(level, _logger, message, exception, filePath, lineNumber);
        }

        public static void Trace(string message, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            Log(LogLevel.Trace, LOGGER_FILE_VIEWER, message, null, filePath, lineNumber);
        }

        public static void Debug(string message, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            Log(LogLevel.Debug, LOGGER_FILE_VIEWER, message, null, filePath, lineNumber);
        }

        public static void Info(string message, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            Log(LogLevel.Info, LOGGER_FILE_VIEWER, message, null, filePath, lineNumber);
        }

        public static void Warn(string message, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            Log(LogLevel.Warn, LOGGER_FILE_VIEWER, message, null, filePath, lineNumber);
        }

        public static void Error(string message, Exception? exception = null, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            Log(LogLevel.Error, LOGGER_FILE_VIEWER, message, exception, filePath, lineNumber);
        }

        public static void Fatal(string message, Exception? exception = null, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            Log(LogLevel.Fatal, LOGGER_FILE_VIEWER, message, exception, filePath, lineNumber);
        }

        private static void Log(LogLevel level, Logger logger, string message, Exception? exception = null, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            // Ensure the logger is configured
            if (LogManager.Configuration == null) UseDefaultConfiguration();

            LogEventInfo eventInfo = new LogEventInfo(level, logger.Name, message);
            
            if (exception != null)
            {
                eventInfo.Exception = exception;
            }

            string className = string.Empty;
            string methodName = string.Empty;

            // get the class name and method name from the stack trace
            var stackTrace = new StackTrace(2, true);
            if (stackTrace.FrameCount > 0 && stackTrace.GetFrame(0) != null)
            {
                var frame = stackTrace.GetFrame(0);
                className = frame?.GetMethod()?.DeclaringType?.Name ?? "Unknown";
                methodName = frame?.GetMethod()?.Name ?? "Unknown";
            }

            // File path and line come from the wrapper's caller attributes, not from the stack
            // frame.
            eventInfo.SetCallerInfo(className, methodName, filePath, lineNumber);

            logger.Log(eventInfo);
        }

        private static Logger GetLogger(NLogTarget LogTarget)
        {
            // Any value other than FILE or VIEWER, DEFAULT included, maps to the combined logger.
            return LogTarget switch
            {
                NLogTarget.FILE => LOGGER_FILE,
                NLogTarget.VIEWER => LOGGER_VIEWER,
                _ => LOGGER_FILE_VIEWER
            };
        }

        /// <summary>
        /// Under this configuration LOGGER_VIEWER has no rule, so its messages are dropped, and
        /// Trace and Debug are discarded.
        /// </summary>
        private static void UseDefaultConfiguration()
        {
            LoggingConfiguration _loggingConfig = new();
            FileTarget fileTarget = GetLogFileTarget();

            var _logLevel = LogLevel.Info;
            _loggingConfig.AddRule(_logLevel, LogLevel.Fatal, fileTarget, LOGGER_FILE.Name);
            _loggingConfig.AddRule(_logLevel, LogLevel.Fatal, fileTarget, LOGGER_FILE_VIEWER.Name);

            LogManager.Configuration = _loggingConfig;
        }

        // File target with a Markdown table header row
        private static FileTarget GetLogFileTarget()
        {
            // Space runs are placed inside the header's uppercase renderers, padding the header
            // text to set column widths.
            string workingTime = new string(' ', 17); // padding
            string eventMessage = new string(' ', 53); // ${message}${exception:format=@} padding
            string sourceFile = new string(' ', 59); // ${callsite:fileName=true:includeLineNumber=true} padding
            string APP_LOG_DIR = APP_NAME + " Logs";
            string APP_LOG_FILE = APP_NAME + "_{#}.log";

            FilePathKind FILE_KIND = FilePathKind.Relative;
            string FILE_BASE_DIR;
            // With IS_APP true, logs go under "../Runtime" relative to the base path; otherwise
            // under the current directory.
            FILE_BASE_DIR = IS_APP ? @"../Runtime" : @".";

            string DIR_ARCHIVE = @"archives";

            string mddocsRowFormat = "| ${level}${processTime} | ${message}${exception:format=@} | ${callsite:fileName=true:includeLineNumber=true} |";

            // With the default APP_NAME the file path is "../Runtime/APP_NAME Logs". Once it
            // passes 4,194,304 bytes it is archived to "../Runtime/archives/APP_NAME_{#}.log",
            // where NLog fills in the archive number. Archives older than 15 days are removed.
            FileTarget fileTarget = new FileTarget("DynamicLayoutTarget")
            {
                FileName = System.IO.Path.Combine(FILE_BASE_DIR, APP_LOG_DIR),
                FileNameKind = FILE_KIND,
                Header = $"| ${{uppercase:{workingTime}}}${{ticks}} | ${{uppercase:{eventMessage}}}${{uppercase:Message}}${{exception:format=@}} | ${{uppercase:{sourceFile}}}${{uppercase:File}}:${{lineNumber}} |",
                Layout = mddocsRowFormat,
                ArchiveAboveSize = 4 * 1024 * 1024, // in Bytes
                ArchiveFileName = System.IO.Path.Combine(FILE_BASE_DIR, DIR_ARCHIVE, APP_LOG_FILE),
                MaxArchiveDays = 15
            };
            return fileTarget;
        }
    }
}
