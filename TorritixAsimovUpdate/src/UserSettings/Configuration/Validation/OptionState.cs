namespace Torritix.Asimov.UserSettings.Configuration.Validation
{
    /// <summary>
    /// The values of a setting that is switched on or off.
    /// </summary>
    public enum OptionState
    {
        /// <summary>
        /// Settings hold these as text; the defaults are 'Enable' or 'Disable'.
        /// </summary>
        Enable,
        Disable
    }
}
