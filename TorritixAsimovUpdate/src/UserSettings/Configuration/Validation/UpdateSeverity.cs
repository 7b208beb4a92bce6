namespace Torritix.Asimov.UserSettings.Configuration.Validation
{
    /// <summary>
    /// The severities of updates that the update filter takes.
    /// </summary>
    public enum UpdateSeverity
    {
        /// <summary>
        /// One leading capital each, the form the list form of ValidateOptions builds from input.
        /// </summary>
        Security,
        Critical,
        Recommended,
        Optional
    }
}
