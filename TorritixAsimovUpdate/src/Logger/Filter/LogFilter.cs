namespace Torritix.Asimov.Logger.Filter
{
    /// <summary>
    /// Decides whether an appender writes a logging event.
    /// </summary>
    public abstract class LogFilter
    {
        /// <summary>
        /// True lets the event through; an appender writes only what all its filters pass.
        /// </summary>
        public abstract bool Decide(LoggingEvent loggingEvent);
    }
}
