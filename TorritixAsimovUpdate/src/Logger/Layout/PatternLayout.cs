/*
 * Formats each logging event by calling the delegate given to the constructor, so the caller
 * decides the whole text; IgnoresException stays true, so appenders add any exception below.
 */
using System;

namespace Torritix.Asimov.Logger.Layout
{
    /// <summary>
    /// Formats each event with the given pattern.
    /// </summary>
    public class PatternLayout : LogLayout
    {
        private readonly Func<LoggingEvent, string> pattern;

        public PatternLayout(Func<LoggingEvent, string> pattern)
        {
            this.pattern = pattern;
        }

        public override string Format(LoggingEvent loggingEvent)
        {
            return pattern(loggingEvent);
        }
    }
}
