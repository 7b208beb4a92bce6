using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Torritix.Asimov.Logger.Appender;

namespace Torritix.Asimov.Logger
{
    /// <summary>
    /// Keeps the appenders configured for each assembly and hands out its loggers.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// Concurrent so that Configure and GetLogger may run on different threads; one array per
        /// assembly.
        /// </summary>
        private static readonly ConcurrentDictionary<Assembly, LogAppender[]> Appenders = new ConcurrentDictionary<Assembly, LogAppender[]>();

        /// <summary>
        /// Sets the appenders of the loggers of an assembly.
        /// </summary>
        public static void Configure(Assembly assembly, LogAppender[] appenders)
        {
            // File appenders are readied before the array is published, so any emptying of the
            // file comes before their first event.
            foreach (var fileAppender in appenders.OfType<FileAppender>())
            {
                fileAppender.ActivateOptions();
            }
            // Replaces an earlier set; loggers already handed out keep the array they were given.
            Appenders[assembly] = appenders;
        }

        /// <summary>
        /// Gets the logger of a type, writing to the appenders of its assembly.
        /// </summary>
        public static ILog GetLogger(Type type)
        {
            // Looked up now, not per event: a logger taken before Configure writes nowhere, even
            // after Configure runs.
            return new Log(Appenders.TryGetValue(type.Assembly, out var appenders) ? appenders : Array.Empty<LogAppender>());
        }

        private class Log : ILog
        {
            private readonly LogAppender[] appenders;

            public Log(LogAppender[] appenders)
            {
                this.appenders = appenders;
            }

            public void Debug(string message, Exception exception = null)
            {
                Append(new LoggingEvent(LogLevel.Debug, message, exception));
            }

            public void Info(string message, Exception exception = null)
            {
                Append(new LoggingEvent(LogLevel.Info, message, exception));
            }

            private void Append(LoggingEvent loggingEvent)
            {
                // Each event goes to the appenders in array order.
                foreach (var appender in appenders)
                {
                    appender.DoAppend(loggingEvent);
                }
            }
        }
    }
}
