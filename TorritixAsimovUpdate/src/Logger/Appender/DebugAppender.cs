namespace Torritix.Asimov.Logger.Appender
{
    /// <summary>
    /// Writes logging events to System.Diagnostics.Debug.
    /// </summary>
    public class DebugAppender : LogAppender
    {
        /// <summary>
        /// Calls to Debug.WriteLine are dropped when this assembly is built without DEBUG defined.
        /// </summary>
        protected override void Append(string text)
        {
            System.Diagnostics.Debug.WriteLine(text);
        }
    }
}
