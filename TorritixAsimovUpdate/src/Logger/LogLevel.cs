namespace Torritix.Asimov.Logger
{
    /// <summary>
    /// Levels of a logging event, from the least to the most severe.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Declared from least to most severe; LevelRangeFilter compares levels by this order.
        /// </summary>
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
