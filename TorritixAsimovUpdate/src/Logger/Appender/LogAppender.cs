using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.Asimov.Logger.Filter;
using Torritix.Asimov.Logger.Layout;

namespace Torritix.Asimov.Logger.Appender
{
    /// <summary>
    /// Writes the logging events that all its filters pass, in the form of its layout.
    /// </summary>
    public abstract class LogAppender
    {
        public LogLayout Layout { get; set; }

        public List<LogFilter> FilterList { get; } = new List<LogFilter>();

        /// <summary>
        /// Writes the event if every filter passes it; a layout that ignores exceptions gets the exception added below.
        /// </summary>
        public void DoAppend(LoggingEvent loggingEvent)
        {
            // All is true on an empty list, so an appender with no filters writes every event; the
            // first filter that refuses stops the rest from being asked.
            if (FilterList.All(filter => filter.Decide(loggingEvent)))
            {
                var text = Layout.Format(loggingEvent);
                // A layout that leaves the exception out gets it added on its own line after the
                // text.
                if (Layout.IgnoresException && loggingEvent.ExceptionObject != null)
                {
                    text += Environment.NewLine + loggingEvent.ExceptionObject;
                }
                Append(text);
            }
        }

        protected abstract void Append(string text);
    }
}
