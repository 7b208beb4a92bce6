namespace Torritix.Asimov.UserSettings.Configuration.Validation
{
    /// <summary>
    /// The device categories of updates that the update filter takes.
    /// </summary>
    public enum UpdateDeviceCategory
    {
        /// <summary>
        /// One leading capital each, the form the list form of ValidateOptions builds from input.
        /// </summary>
        Audio,
        Video,
        Network,
        Storage,
        Input,
        Chipset,
        Others
    }
}
