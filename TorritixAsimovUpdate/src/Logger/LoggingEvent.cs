/*
 * Holds one message with its level and its optional exception, fixed after construction; Timestamp
 * is local time taken when the event is created, not when an appender writes it.
 */
using System;

namespace Torritix.Asimov.Logger
{
    /// <summary>
    /// One message handed to a logger.
    /// </summary>
    public class LoggingEvent
    {
        public LoggingEvent(LogLevel level, string message, Exception exceptionObject)
        {
            Level = level;
            Message = message;
            ExceptionObject = exceptionObject;
            Timestamp = DateTime.Now;
        }

        public DateTime Timestamp { get; }

        public LogLevel Level { get; }

        public string Message { get; }

        public Exception ExceptionObject { get; }
    }
}
