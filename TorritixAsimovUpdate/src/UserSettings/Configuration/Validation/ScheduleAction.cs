namespace Torritix.Asimov.UserSettings.Configuration.Validation
{
    /// <summary>
    /// What a scheduled update does.
    /// </summary>
    public enum ScheduleAction
    {
        /// <summary>
        /// Names with inner capitals pass only the single-string ValidateOptions, which ignores
        /// case.
        /// </summary>
        NotifyAvailableUpdates,
        DownloadAndNotify,
        DownloadInstallAndNotify
    }
}
