namespace Torritix.Asimov.Logger.Layout
{
    /// <summary>
    /// Formats each event as "LEVEL - message".
    /// </summary>
    public class SimpleLayout : LogLayout
    {
        public override string Format(LoggingEvent loggingEvent)
        {
            // An Info event with the message 'Started' gives 'INFO - Started'.
            return $"{loggingEvent.Level.ToString().ToUpperInvariant()} - {loggingEvent.Message}";
        }
    }
}
