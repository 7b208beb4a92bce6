namespace Torritix.Asimov.Logger.Layout
{
    /// <summary>
    /// Turns a logging event into the text that an appender writes.
    /// </summary>
    public abstract class LogLayout
    {
        /// <summary>
        /// True when the layout leaves the event's exception out, so that the appender adds it.
        /// </summary>
        public bool IgnoresException { get; set; } = true;

        /// <summary>
        /// Where IgnoresException stays true, the appender adds the exception after this text.
        /// </summary>
        public abstract string Format(LoggingEvent loggingEvent);
    }
}
