namespace Torritix.DCU.CLI
{
    /// <summary>
    /// Return codes for CLI operation commands 
    /// </summary>
    public enum ReturnCodes
    {
        /// <summary>
        /// operation completed without error(s); no restart required
        /// </summary>
        Normal = 0,
        /// <summary>
        /// operation completed without error(s); restart required
        /// </summary>
        RebootRequired,
        /// <summary>
        /// a fatal error occurred
        /// </summary>
        FatalError,
        /// <summary>
        /// the executing system is not eligible for updates
        /// </summary>
        NonTorritixSystemError,
        /// <summary>
        /// the user account running this process do not have Windows administrative privileges
        /// </summary>
        NoAdminPrivilegesError,
        /// <summary>
        /// the user must reboot before performing the desired operation
        /// </summary>
        RebootPendingError,
        /// <summary>
        /// another instance of the client is already running
        /// </summary>
        AnotherClientInstanceRunningError,
        /// <summary>
        /// unsupported or invalid system model for this client operation
        /// </summary>
        UnsupportedModelError,
        /// <summary>
        /// No Filters applied
        /// </summary>
        NoFiltersAppliedError,

        /// <summary>
        /// no command line arguments were provided
        /// </summary>
        ParseNoInputArgumentsError = 100,
        /// <summary>
        /// no commands provided
        /// </summary>
        ParseNoCommandsProvidedError,
        /// <summary>
        /// an invalid command type was provided
        /// </summary>
        ParseInvalidCommandsProvidedError,
        /// <summary>
        /// one or more duplicate commands were provided
        /// </summary>
        ParseInvalidDuplicateCommandError,
        /// <summary>
        /// syntax error in command
        /// </summary>
        ParseInvalidCommandSyntaxError,
        /// <summary>
        /// syntax error in option
        /// </summary>
        ParseInvalidOptionSyntaxError,
        /// <summary>
        /// one or more invalid options were provided
        /// </summary>
        ParseInvalidOptionsError,
        /// <summary>
        /// one or more invalid option data values specified
        /// </summary>
        ParseInvalidOptionDataError,
        /// <summary>
        /// one or more required options were not specified
        /// </summary>
        ParseRequiredOptionsNotProvidedError,
        /// <summary>
        /// invalid combination of options specified
        /// </summary>
        ParseInvalidOptionCombinationError,
        /// <summary>
        /// more than one command provided
        /// </summary>
        ParseMultipleCommandsError,
        /// <summary>
        /// more than one option provided
        /// </summary>
        ParseInvalidDuplicateOptionError,
        /// <summary>
        /// catalogxml_path does not point to a valid catalog.cab or catalog.xml file
        /// </summary>
        ParseInvalidCatalogError,

        /// <summary>
        /// no applicable updates available
        /// </summary>
        /// <remarks>
        /// returned  by ApplicableUpdates command
        /// </remarks>
        ScanNoAvailableUpdatesError = 500,
        /// <summary>
        /// unable to determine what updates are applicable
        /// </summary>
        /// <remarks>
        /// returned  by ApplicableUpdates command
        /// </remarks>
        ScanUnableToDetermineUpdatesError,
        /// <summary>
        /// the command was cancelled
        /// </summary>
        /// <remarks>
        /// returned  by ApplicableUpdates command
        /// </remarks>
        ScanCheckForUpdatesCancelledError,
        /// <summary>
        /// one or more files failed to download
        /// </summary>
        /// <remarks>
        /// returned  by ApplicableUpdates command
        /// </remarks>
        ScanDownloadError,

        /// <summary>
        /// error encountered retrieving installation results
        /// </summary>
        /// <remarks>
        /// returned by ApplyUpdates command
        /// </remarks>
        ApplyUpdatesRetrieveInstallationResultsError = 1000,
        /// <summary>
        /// the command was cancelled
        /// </summary>
        /// <remarks>
        /// returned by ApplyUpdates command
        /// </remarks>
        ApplyUpdatesCancelledError,
        /// <summary>
        /// one or more files failed to download
        /// </summary>
        /// <remarks>
        /// returned by ApplyUpdates command
        /// </remarks>
        ApplyDownloadError,

        /// <summary>
        /// unable to export settings to the specified xml file
        /// </summary>  
        ConfigureExportSettingsError = 1505,
        /// <summary>
        /// unable to import settings from the specified xml file
        /// </summary>
        ConfigureImportSettingsError = 1506,

        /// <summary>
        /// error encountered retrieving installation results
        /// </summary>
        /// <remarks>
        /// returned by DriverInstall command
        /// </remarks>
        DriverInstallRetrieveInstallationResultsError = 2000,
        /// <summary>
        /// installation failed
        /// </summary>
        /// <remarks>
        /// returned by DriverInstall command
        /// </remarks>
        DriverInstallFailInstallationError,
        /// <summary>
        /// more than one specified driver.cab path is invalid
        /// </summary>
        /// <remarks>
        /// returned by DriverInstall command
        /// </remarks>
        DriverInstallMultipleCatalogPathError,
        /// <summary>
        /// driver.cab path does not point to a valid driver.cab file
        /// </summary>
        /// <remarks>
        /// returned by DriverInstall command
        /// </remarks>
        DriverInstallDriverCabPathValidationError,
        /// <summary>
        /// the DriverInstall command was cancelled
        /// </summary>
        /// <remarks>
        /// returned by DriverInstall command
        /// </remarks>
        DriverInstallCancelledError,
        /// <summary>
        /// one or more files failed to download for Driver Install command
        /// </summary>
        /// <remarks>
        /// returned  by Driver Install command when encountered download failure
        /// </remarks>
        DriverInstallDownloadError,

        /// <summary>
        /// Driver Install feature is disabled
        /// </summary>
        /// <remarks>
        /// returned  by Driver Install command when driver install is disabled
        /// </remarks>
        DriverInstallFeatureDisabled,

        /// <summary>
        /// Driver install feature not supported on XP or vista os
        /// </summary>
        DriverInstallFeatureNotSupported,
        /// <summary>
        /// an error occurred encrypting the BIOS password
        /// </summary>
        EncryptionError = 2500,
        /// <summary>
        /// A cryptographic error occurred
        /// </summary>
        EncryptionCryptographicException,
        /// <summary>
        /// String and seed data do not match
        /// </summary>
        EncryptionDataMisMatchError,
        /// <summary>
        /// Encryption date expired
        /// </summary>
        EncryptionDateExpiredError,
        /// <summary>
        /// Service is stopped
        /// </summary>
        ServiceIsStopped = 3000,
        /// <summary>
        /// Service is Unavailable
        /// </summary>
        ServiceIsUnavailableError,
        /// <summary>
        /// Service is Disabled
        /// </summary>
        ServiceIsDisabledError,
        /// <summary>
        /// Service is Busy
        /// </summary>
        ServiceIsBusy,
        /// <summary>
        /// Service in SelfUpdate Process
        /// </summary>
        ServiceInSelfUpdateProcess,
        /// <summary>
        /// Service has PendingUpdates
        /// </summary>
        ServicePendingUpdatesProcess  

    }
}
