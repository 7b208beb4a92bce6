/*
 * Each public method checks the value or values of one /configure option and, when they pass,
 * stores them through its Settings property, which only marks them dirty in memory. Checks report
 * through Fail, which logs the option and value and calls Program.Exit with a return code, and
 * each check comes before its setting is stored. Enum options are matched to canonical enum names,
 * and locations are checked as http or https URLs or as existing files. Export, import and restore
 * call straight through to Settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Xml;
using Torritix.Asimov.FrameworkCore;
using Torritix.Asimov.UserSettings.Configuration;
using Torritix.Asimov.UserSettings.Configuration.Validation;
using Torritix.DCU.CLI.Log;

namespace Torritix.DCU.CLI.Configuration
{
    /// <summary>
    /// Checks the value of each /configure option and sets it in the user settings.
    /// A bad value ends the program with its message, before anything is saved.
    /// </summary>
    public class UpdateConfigureSettings : ConfigureSettings
    {
        /// <summary>
        /// Only the mode changes; WeekDay, DayOfMonth and Time keep their values.
        /// </summary>
        public void SetScheduleAuto()
        {
            Settings.Schedule.ScheduleMode = "Auto";
        }

        public void SetScheduleManual()
        {
            Settings.Schedule.ScheduleMode = "Manual";
        }

        /// <param name="values">The day (Mon to Sun) and the time (HH:mm, a quarter hour).</param>
        public void SetScheduleWeekly(string[] values)
        {
            // Exactly two values, checked before either is indexed, so ["Mon"] fails here instead
            // of throwing.
            CheckCount(values, "scheduleWeekly");
            // The day must be a key of ScheduleConfiguration.weekDaysDict; the stored WeekDay is
            // that entry's ToString, not the text typed.
            if (!ScheduleConfiguration.weekDaysDict.ContainsKey(values[0]))
            {
                Fail(INVALID_DAY_OPTION_PROVIDED, "scheduleWeekly", values[0]);
            }
            CheckTime(values[1], "scheduleWeekly");
            // The three settings are stored only after both checks; DayOfMonth is left as it was.
            Settings.Schedule.ScheduleMode = "Weekly";
            Settings.Schedule.WeekDay = ScheduleConfiguration.weekDaysDict[values[0]].ToString();
            Settings.Schedule.Time = values[1];
        }

        /// <param name="values">The day of the month (1 to 28) and the time (HH:mm, a quarter hour).</param>
        public void SetScheduleMonthly(string[] values)
        {
            CheckCount(values, "scheduleMonthly");
            // "15" passes; "0", "29" to "31" and non-numbers fail.
            if (!int.TryParse(values[0], out var day) || day < 1 || day > 28)
            {
                Fail(INVALID_DAY_OPTION_PROVIDED, "scheduleMonthly", values[0]);
            }
            CheckTime(values[1], "scheduleMonthly");
            Settings.Schedule.ScheduleMode = "Monthly";
            // Stores the parsed number, so "07" is saved as "7".
            Settings.Schedule.DayOfMonth = day.ToString();
            Settings.Schedule.Time = values[1];
        }

        public void SetScheduleAction(string option, string value)
        {
            // Stores the canonical name: "downloadandnotify" becomes "DownloadAndNotify".
            Settings.Schedule.ScheduleAction = ValidName<ScheduleAction>(value, option);
        }

        public void SetUpdateScheduledReboot(string value)
        {
            Settings.Schedule.ScheduledReboot = ValidName<OptionState>(value, "scheduledReboot");
        }

        public void SetUserConsentValues(string value, string option)
        {
            Settings.General.UserConsent = ValidName<OptionState>(value, option);
        }

        public void EnableDisableLock(string value, string option)
        {
            Settings.General.LockSettings = ValidName<OptionState>(value, option);
        }

        public void SetAutoSuspendBitLockerValue(string value, string option)
        {
            Settings.General.AutoSuspendBitLocker = ValidName<OptionState>(value, option);
        }

        public void SetAdvancedDriverRestoreValues(string value, string option)
        {
            Settings.AdvancedDriverRestore.Status = ValidName<OptionState>(value, option);
        }

        public void SetDefaultSourceLocation(string value, string option)
        {
            Settings.General.DefaultSourceLocation = ValidName<OptionState>(value, option);
        }

        public void SetCustomProxyFlagValue(string[] values)
        {
            // The values are joined with ',', so a single value is matched as is, while
            // "enable,disable" matches no OptionState name and fails.
            Settings.General.CustomProxySettings.CustomProxy = ValidName<OptionState>(string.Join(",", values), "customProxy");
        }

        public void SetProxyAuthenticationValue(string value)
        {
            Settings.General.CustomProxySettings.ProxyAuthentication = ValidName<OptionState>(value, "proxyAuthentication");
        }

        /// <param name="value">A host name or address; empty to clear it.</param>
        public void SetCustomProxyHostValue(string value)
        {
            if (!string.IsNullOrWhiteSpace(value) && Uri.CheckHostName(value) == UriHostNameType.Unknown)
            {
                Fail(INVALID_OPTION_VALUES, "proxyHost", value);
            }
            // Trimmed, so whitespace-only input clears the host.
            Settings.General.CustomProxySettings.ProxyHost = value.Trim();
        }

        /// <param name="values">A port from 1 to 65535; empty to clear it.</param>
        public void SetProxyPortValue(string[] values)
        {
            // Values are joined with ',', so ["80","81"] becomes "80,81", which then fails to
            // parse.
            var value = string.Join(",", values).Trim();
            // Empty clears the port; otherwise "8080" passes and "0", "65536" and "80a" fail.
            if (value.Length > 0 && !(int.TryParse(value, out var port) && port >= 1 && port <= 65535))
            {
                Fail(INVALID_OPTION_VALUES, "proxyPort", value);
            }
            Settings.General.CustomProxySettings.ProxyPort = value;
        }

        public void SetProxyUserName(string value)
        {
            Settings.General.CustomProxySettings.ProxyUserName = value;
        }

        public void SetProxyPassword(string value)
        {
            Settings.General.CustomProxySettings.ProxyPassword = value;
        }

        public void SetSecureProxyPassword(SecureString value)
        {
            // NetworkCredential's Password turns the SecureString into a plain string, which is
            // then stored like the plain option's value.
            SetProxyPassword(new NetworkCredential(string.Empty, value).Password);
        }

        public void SetBiosCredential(string value)
        {
            Settings.General.BiosPassword = value;
        }

        public void SetBiosCredentialForSecureCommands(SecureString value)
        {
            SetBiosCredential(new NetworkCredential(string.Empty, value).Password);
        }

        /// <param name="locations">Paths or URLs of catalog .xml or .cab files.</param>
        public void SetSourceLocation(string[] locations, string option)
        {
            // Every location is checked before any is stored; each invalid one reaches Fail with
            // the catalog return code.
            foreach (var location in locations.Where(location => !IsValidLocation(location, ".xml", ".cab")))
            {
                Fail(INVALID_OPTION_VALUES, option, location, ReturnCodes.ParseInvalidCatalogError);
            }
            Settings.General.CatalogLocation = string.Join(";", locations);
        }

        /// <param name="value">The path or URL of a driver library .cab file.</param>
        public void SetAdvancedDriverRestoreLocation(string value, string option)
        {
            if (!IsValidLocation(value, ".cab"))
            {
                Fail(INVALID_OPTION_VALUES, option, value);
            }
            Settings.AdvancedDriverRestore.DriverLibraryLocation = value;
        }

        /// <param name="value">The full path of a folder.</param>
        public void ConfigureDownloadLocation(string value)
        {
            // "C:\Updates" and "\\server\share" pass, while "Updates" and "C:Updates" fail; the
            // folder need not exist.
            if (!Path.IsPathFullyQualified(value))
            {
                Fail(INVALID_OPTION_VALUES, "downloadLocation", value);
            }
            Settings.General.DownloadLocation = value;
        }

        public void AssignUpdateTypeValues(string[] values)
        {
            Settings.UpdateFilter.UpdateType = ValidNames<UpdateType>(values, "updateType");
        }

        public void AssignRecommendedLevelValues(string[] values)
        {
            Settings.UpdateFilter.UpdateSeverity = ValidNames<UpdateSeverity>(values, "updateSeverity");
        }

        public void AssignDeviceCategoryValues(string[] values)
        {
            Settings.UpdateFilter.UpdateDeviceCategory = ValidNames<UpdateDeviceCategory>(values, "updateDeviceCategory");
        }

        /// <summary>
        /// Writes every setting to TorritixCommandUpdateSettings.xml in the folder.
        /// </summary>
        public void ExportSettings(string folder)
        {
            try
            {
                // DirectoryNotFoundException is an IOException, so a missing folder goes through
                // the same catch as a failed write.
                if (!Directory.Exists(folder))
                {
                    throw new DirectoryNotFoundException($"Could not find the folder '{folder}'.");
                }
                // Save replaces any file of that name in the folder.
                Settings.Export(Path.Combine(folder, Settings.SETTINGS_FILE_NAME));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                CliLog.LogInfo($"Unable to export settings: {ex.Message}", true);
                Program.Exit(ReturnCodes.ConfigureExportSettingsError);
            }
        }

        /// <summary>
        /// Sets each setting that an exported settings file holds.
        /// </summary>
        public void ImportSettings(string file)
        {
            // An existing file that is empty or whitespace gets its own message. A missing file is
            // left to Import, where loading throws FileNotFoundException, an IOException, and it
            // is reported as invalid.
            if (File.Exists(file) && string.IsNullOrWhiteSpace(File.ReadAllText(file)))
            {
                Fail(EMPTY_FILE_PROVIDED, "importSettings", file, ReturnCodes.ConfigureImportSettingsError);
            }
            try
            {
                // XmlException from malformed XML and InvalidDataException from a foreign root
                // come from Read before anything is stored, and both land in the catch below.
                Settings.Import(file);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is XmlException || ex is InvalidDataException || ex is ArgumentException)
            {
                Fail(INVALID_FILE_PROVIDED, "importSettings", file, ReturnCodes.ConfigureImportSettingsError);
            }
        }

        public void RestoreDefaultSettings()
        {
            Settings.RestoreDefaults();
        }

        /// <summary>
        /// Gets the name of T that the value gives, case aside; ends the program where it gives none.
        /// </summary>
        private static string ValidName<T>(string value, string option) where T : struct, Enum
        {
            // Matching against GetNames refuses numbers such as "0" and yields the canonical name,
            // so "ENABLE" becomes "Enable"; a null value matches nothing.
            var name = Enum.GetNames<T>().FirstOrDefault(name => name.Equals(value, StringComparison.OrdinalIgnoreCase));
            if (name == null)
            {
                Fail(INVALID_OPTION_VALUES, option, value);
            }
            return name;
        }

        /// <summary>
        /// Gets the names of T that the values give, separated by ','; ends the program where one gives none.
        /// </summary>
        private string ValidNames<T>(string[] values, string option) where T : struct, Enum
        {
            if (!ValidateOptions<T>(values))
            {
                Fail(INVALID_OPTION_VALUES, option, string.Join(",", values));
            }
            // Enum.Parse with ignoreCase gives each value's canonical name, e.g. ["bios","DRIVER"]
            // is stored as "Bios,Driver".
            return string.Join(",", values.Select(value => Enum.Parse<T>(value, true)));
        }

        private static void CheckCount(string[] values, string option)
        {
            if (values.Length != 2)
            {
                Fail(INVALID_OPTION_VALUES, option, string.Join(",", values));
            }
        }

        private static void CheckTime(string time, string option)
        {
            // The time as typed must be contained in ScheduleConfiguration.TimeOptions.
            if (!ScheduleConfiguration.TimeOptions.Contains(time))
            {
                Fail(INVALID_TIME_OPTION_PROVIDED, option, time);
            }
        }

        /// <summary>
        /// True for an http or https URL, or for an existing file, with one of the extensions.
        /// </summary>
        private static bool IsValidLocation(string location, params string[] extensions)
        {
            // A local absolute path such as C:\cat.xml also parses as an absolute URI, with the
            // file scheme, so the scheme test decides which branch applies.
            if (Uri.TryCreate(location, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return extensions.Any(extension => uri.AbsolutePath.EndsWith(extension, StringComparison.OrdinalIgnoreCase));
            }
            // For a path, one extension must give Valid, which needs the folder to exist, and the
            // file itself must exist too.
            return extensions.Any(extension => FilePathUtility.ValidateFilePath(location, out var fullPath, extension: extension) == FilePathUtility.PathValidationResult.Valid && File.Exists(fullPath));
        }

        /// <summary>
        /// Prints the message with the option and its value as an error, and ends the program with the return code.
        /// </summary>
        private static void Fail(string message, string option, string value, ReturnCodes returnCode = ReturnCodes.ParseInvalidOptionDataError)
        {
            // TrimStart lets callers pass the option with or without '-': option "proxyPort" with
            // value "70000" prints "<message> '-proxyPort': '70000'.".
            CliLog.LogInfo($"{message} '-{option.TrimStart('-')}': '{value}'.", true);
            Program.Exit(returnCode);
        }
    }
}
