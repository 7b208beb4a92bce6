using System;

namespace Torritix.Asimov.Logger
{
    /// <summary>
    /// Logs messages to the appenders configured for an assembly.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Logs a message at Debug level.
        /// </summary>
        void Debug(string message, Exception exception = null);

        /// <summary>
        /// Logs a message at Info level.
        /// </summary>
        void Info(string message, Exception exception = null);
    }
}
