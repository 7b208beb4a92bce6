/*
 * Static logging for the command line: messages go to a log file when output logging is enabled,
 * and to the console through Program.SendMessageToConsole. ConfigureLogSilent reads the outputlog
 * and silent options from the parsed commands. A valid outputlog path passes through SetOutputLog,
 * which stores the path, turns on LogEnabled and calls SetLogPath to build the appenders. Until
 * that happens, LogInfo and LogDebug write nothing to a file. Error messages always reach the
 * console, while other messages are dropped when Silent is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Torritix.Asimov.FrameworkCore;
using Torritix.Asimov.FrameworkCore.Utility;
using Torritix.Asimov.Logger;
using Torritix.Asimov.Logger.Appender;
using Torritix.Asimov.Logger.Filter;
using Torritix.Asimov.Logger.Layout;

namespace Torritix.DCU.CLI.Log
{
    public class CliLog
    {
        /// <summary>
        /// Format for loggers output
        /// </summary>
        private static readonly Func<LoggingEvent, string> CLILOG_PATTERN = loggingEvent =>
          $"[{loggingEvent.Timestamp:yyyy-MM-dd HH:mm:ss}] : " +
          $"{StringEx.ObfuscateUserName(StringEx.SanitizeString(loggingEvent.Message), Torritix.Asimov.Configuration.StateMonitorFactory.GetInstance()?.UserNames)} " +
          $"{StringEx.InsertNewlineIfStringNotNullOrEmpty(loggingEvent.ExceptionObject?.ToString())}" +
          $"{StringEx.SanitizeString(loggingEvent.ExceptionObject?.ToString())}";

        public const string LOGEXTENSION = ".log";

        /// <summary>
        /// Stays false until SetOutputLog accepts a path; while false, LogInfo and LogDebug write
        /// nothing to the file.
        /// </summary>
        public static bool LogEnabled { get; set; }

        /// <summary>
        /// When true, non-error console messages are dropped, while error messages still print.
        /// </summary>
        public static bool Silent { get; set; }

        /// <summary>
        /// Logger utility to generate log file.
        /// </summary>
        public static ILog Logger
        {
            // Fetched from LogManager on every access, keyed by the Program type.
            get { return LogManager.GetLogger(typeof (Program)); }
        }

        /// <summary>
        /// Gets or sets the path to the CLI log file.
        /// </summary>
        /// <value>
        /// The log file path.
        /// </value>
        public static string LogFilePath { get; set; }

        /// <summary>
        /// Sets log path.
        /// </summary>
        public static void SetLogPath()
        {
            // Must run after LogFilePath is set, since the file appender is built from its current
            // value; it configures both appenders for the Program assembly.
            Assembly asm = typeof (Program).Assembly;
            LogManager.Configure(asm, new LogAppender[]
                                           {
                                               new DebugAppender
                                                   {
                                                       // The debug appender passes only Debug-level events.
                                                       Layout = new SimpleLayout(),
                                                       FilterList =
                                                           {new LevelMatchFilter {LogLevelToMatch = LogLevel.Debug}}
                                                   },
                                               new FileAppender
                                                   {
                                                       File = LogFilePath,
                                                       AppendToFile = false,
                                                       LockingModel = new FileAppender.InterProcessLock(),
                                                       Layout =
                                                           new PatternLayout(CLILOG_PATTERN) {IgnoresException = false},
                                                       FilterList =
                                                           {
                                                               new LevelRangeFilter
                                                                   {
                                                                       // The file appender overwrites any existing file,
                                                                       // uses an inter-process lock and accepts Debug
                                                                       // through Fatal, formatted by CLILOG_PATTERN: a
                                                                       // timestamp, the cleaned message with known user
                                                                       // names passed to a StringEx helper, then any
                                                                       // exception text on its own line.
                                                                       LogLevelMax = LogLevel.Fatal,
                                                                       LogLevelMin = LogLevel.Debug
                                                                   }
                                                           }
                                                   }
                                           });
        }

        /// <summary>
        /// Logs the information.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="isErrorMessage">if set to <c>true</c> [is error message].</param>
        public static void LogInfo(string message, bool isErrorMessage = false, bool newline = true) 
        {
            // The file entry depends on LogEnabled, but the console output below runs either way.
            if (LogEnabled)
            {
                Logger.Info(message);
            }
            ShowVerbose(message, null, isErrorMessage, newline);
        }

        /// <summary>
        /// Logs the information.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="exception">exception to be printed.</param>
        /// <param name="isErrorMessage">if set to <c>true</c> [is error message].</param>
        public static void LogInfo(string message, Exception exception, bool isErrorMessage = false, bool newline = true)
        {
            if (LogEnabled)
            {
                // The exception is attached to the file entry only when one is given.
                if (exception != null)
                {
                    Logger.Info(message, exception);
                }
                else
                {
                    Logger.Info(message);
                }
            }
            ShowVerbose(message, exception, isErrorMessage, newline);
        }
            
        /// <summary>
        /// Shows the verbose.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="isErrorMessage">if set to <c>true</c> [is error message].</param>
        public static void ShowVerbose(string message, Exception exception = null, bool isErrorMessage = false, bool newline = true)
        {
            // Error messages always reach the console with the exception message appended, e.g.
            // "Import failed" and "Access denied" give "Import failed : Access denied"; other
            // messages show only when Silent is false and never include the exception.
            switch (isErrorMessage)
            {
                case true:
                    Program.SendMessageToConsole(exception == null
                                                     ? message
                                                     : message + " : " + exception.Message, newline);
                    break;
                case false:
                    if (!Silent) {
                        Program.SendMessageToConsole(message, newline);
                    }
                    break;
            }
        }

        /// <summary>
        /// Logs the debug message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public static void LogDebug(string message, Exception exception = null)
        {
            // Debug messages go only to the file, never to the console.
            if (LogEnabled)
            {
                Logger.Debug(message, exception);
            }
        }

        /// <summary>
        /// Configures the log silently.
        /// </summary>
        /// <param name="commands">The commands.</param>
        public static void ConfigureLogSilent(List<CommandInfo> commands)
        {
            // Scans every command, skipping those with null options; option keys lose their first
            // character before a case-insensitive comparison.
            foreach (var item in commands)
            {
                var options = item.CommandOption;
                if (options == null)
                {
                    continue;
                }
                var logOption = options.Any(x => x.Key.Substring(1).Equals("outputlog", StringComparison.OrdinalIgnoreCase));
                var silentOption = options.Any(x => x.Key.Substring(1).Equals("silent", StringComparison.InvariantCultureIgnoreCase));
                if (logOption)
                {
                    // Within one command the first outputlog key supplies the path; across several
                    // commands each valid path reconfigures the log, so the last one applies.
                    var logFilePath = options.FirstOrDefault(x => x.Key.Substring(1).Equals("outputlog", StringComparison.InvariantCultureIgnoreCase)).Value;
                    SetOutputLog(logOption, logFilePath);
                }
                // Silent is only ever set to true here, never reset to false.
                if (silentOption)
                {
                    Silent = silentOption;
                }
            }
        }

        /// <summary>
        /// Sets the output log.
        /// </summary>
        /// <param name="isOutPutlogEnabled">if set to <c>true</c> [is out putlog enabled].</param>
        /// <param name="filePath">The file path.</param>
        private static void SetOutputLog(bool isOutPutlogEnabled, string filePath)
        {
            string logpath;
            // Checks the path against the .log extension, and the path to use comes back in
            // logpath.
            var retVal = FilePathUtility.ValidateFilePath(filePath, out logpath,
                                                          extension: LOGEXTENSION);
            if (retVal == FilePathUtility.PathValidationResult.Valid)
            {
                LogFilePath = logpath;
                LogEnabled = isOutPutlogEnabled;
                SetLogPath();
            }
            else
            {
                // On an invalid path the earlier log state is kept, and only a console message is
                // shown.
                Program.SendMessageToConsole("Invalid file format provided for output log");
            }
        }
    }
}
