namespace Torritix.Asimov.UserSettings.Configuration.Validation
{
    /// <summary>
    /// The types of updates that the update filter takes.
    /// </summary>
    public enum UpdateType
    {
        /// <summary>
        /// One leading capital each, the form the list form of ValidateOptions builds from input.
        /// </summary>
        Bios,
        Firmware,
        Driver,
        Application,
        Others
    }
}
