namespace Torritix.Asimov.Logger.Filter
{
    /// <summary>
    /// Passes the events from LogLevelMin up to LogLevelMax.
    /// </summary>
    public class LevelRangeFilter : LogFilter
    {
        public LogLevel LogLevelMin { get; set; } = LogLevel.Debug;

        public LogLevel LogLevelMax { get; set; } = LogLevel.Fatal;

        public override bool Decide(LoggingEvent loggingEvent)
        {
            // Both ends count; the defaults span every level. A minimum above the maximum passes
            // nothing.
            return loggingEvent.Level >= LogLevelMin && loggingEvent.Level <= LogLevelMax;
        }
    }
}
