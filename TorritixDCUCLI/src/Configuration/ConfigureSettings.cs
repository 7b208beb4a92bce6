/*
 * Applies the option/value pairs of a configure command to the application settings and then saves
 * them. ConfigureCliSettings first removes the silent and outputlog options, which
 * CliLog.ConfigureLogSilent reads instead. It checks each remaining option against its regex from
 * Arguments and routes it to the matching UpdateConfigureSettings setter, logging each result
 * through CliLog. After the loop it stamps Settings.General.SettingsModifiedTime and calls
 * Settings.PersistDirtyViewItems once, so all changes are written together. Rejected options and
 * thrown exceptions end in Program.Exit with a return code, and the ValidateOptions overloads
 * check strings against an enum type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using Torritix.Asimov.FrameworkCore;
using Torritix.Asimov.Configuration;
using Torritix.Asimov.UserSettings;
using Torritix.Asimov.UserSettings.Configuration;
using static Torritix.Asimov.UserSettings.Configuration.Settings;
using Torritix.Asimov.UserSettings.Configuration.Validation;
using Torritix.DCU.CLI.Log;


namespace Torritix.DCU.CLI.Configuration
{
    public class ConfigureSettings
    {
        /// <summary>
        /// Names the settings groups that GetTypeValue maps to Settings types; Unknown is 0, so it
        /// is also the value Enum.TryParse leaves behind when parsing fails.
        /// </summary>
        public enum SettingsModels
        {
            Unknown = 0,
            Schedule,
            UserConsent,
            BiosSettings,
            ProxySettings,
            UpdateFilter,
            SourceLocationSettings,
            DownloadLocationSettings,
            AdvancedDriverRestoreSettings,
            ProxyPassword,
            ProxyUserName,
            BiosEncryptionKey,
            SuspendBitLocker
        } ;

        /// <summary>
        /// Error message when invalid option in user command
        /// </summary>
        public const string INVALID_OPTION_PROVIDED = "Invalid option provided";

        /// <summary>
        /// Time option error message
        /// </summary>
        public const string INVALID_TIME_OPTION_PROVIDED = "Invalid time option provided";

        /// <summary>
        /// Day option error message
        /// </summary>
        public const string INVALID_DAY_OPTION_PROVIDED = "Invalid day option provided";

        /// <summary>
        /// Option Value error message
        /// </summary>
        public const string INVALID_OPTION_VALUES = "Invalid values provided for option";

        /// <summary>
        /// Import file error message
        /// </summary>
        public const string INVALID_FILE_PROVIDED = "Invalid file provided";

        /// <summary>
        /// Empty file to import
        /// </summary>
        public const string EMPTY_FILE_PROVIDED = "Empty file provided";

        /// <summary>
        /// Sets the cli settings.
        /// </summary>
        /// <param name="commandOption">The command option.</param>
        public void ConfigureCliSettings(Dictionary<string, string> commandOption)
        {
            // Holds the current option's plain text value; it is assigned from the dictionary in
            // the loop for every option except secureencryptionkey.
            string value = string.Empty;
            // Starts as an empty SecureString, so the secure branches report a cleared value
            // (Length 0) unless one of the Program secure values is picked up in the loop.
            SecureString securePasswordValue = new SecureString();
            try
            {
                // A null dictionary skips all processing and exits with ParseInvalidOptionsError;
                // an empty dictionary passes, applies nothing, and still stamps and saves the
                // settings.
                if (null != commandOption)
                {
                    // The first character of each key is dropped before comparing, so a key such
                    // as "/Silent" becomes "silent" and is removed, as are outputlog keys;
                    // ToDictionary builds a new dictionary, so the caller's dictionary is left as
                    // it was.
                    commandOption = commandOption.Where(x => x.Key.Substring(1).ToLower() != "silent".ToLower() && x.Key.Substring(1).ToLower() != "outputlog".ToLower()).ToDictionary(x => x.Key, y => y.Value);
                    // One UpdateConfigureSettings instance receives every setter call made for
                    // this command.
                    var configureSettings = new UpdateConfigureSettings();
                    foreach (var item in commandOption.Keys)
                    {
                        // Checked against the whole dictionary on each pass: if any key is
                        // securebiospassword, secureproxypassword or securepassword, the secure
                        // value collected by Program is used by the secure branches below.
                        if (commandOption.Any(item1 => item1.Key.Substring(1).ToLower().Equals("securebiospassword")) ||
                            commandOption.Any(item1 => item1.Key.Substring(1).ToLower().Equals("secureproxypassword")) ||
                            (commandOption.Any(x => x.Key.Substring(1).ToLower().Equals("securepassword"))))
                        {
                            securePasswordValue = Program.SecurePasswordValue;
                        }
                        // For secureencryptionkey the secure value becomes
                        // Program.SecureEncryptionKeyValue, and no plain text value is read from
                        // the dictionary on that pass.
                        if (item.Substring(1).ToLower().Equals("secureencryptionkey"))
                        {
                            securePasswordValue = Program.SecureEncryptionKeyValue;
                        }
                        else
                        {
                            value = commandOption[item];
                        }
                        // Bare option name without its first character, e.g. "-proxyhost" gives
                        // "proxyhost"; the branches below compare it ignoring case.
                        string option = item.Substring(1);
                        // The regex is looked up by the lowercase bare name but matched against
                        // the full key including its first character; a key that fails the match
                        // goes to the final else branch and exits with ParseInvalidOptionsError.
                        string regEx = Arguments.GetOptRegexPattern(option.ToLowerInvariant());
                        if (Arguments.IsValidMatch(item, regEx))
                        {
                            // Each branch hands the raw string, or its comma- or
                            // semicolon-separated parts, to one UpdateConfigureSettings setter and
                            // then logs; if a setter throws, its log line is skipped and control
                            // jumps to the catch block.
                            if("advanceddriverrestore".Equals(option, StringComparison.InvariantCultureIgnoreCase)) 
                            {
                                configureSettings.SetAdvancedDriverRestoreValues(value, option);
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("scheduleaction".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetScheduleAction(option, value);
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("schedulemonthly".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Split(',') turns "a,b" into two entries; an empty value still
                                // yields one empty entry, which the setter receives.
                                configureSettings.SetScheduleMonthly(value.Split(','));
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("scheduleweekly".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetScheduleWeekly(value.Split(','));
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("scheduleauto".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The auto and manual schedule options take no value, so their log
                                // lines omit it.
                                configureSettings.SetScheduleAuto();
                                CliLog.LogInfo($"'{item}' setting updated.");
                            }
                            else if ("schedulemanual".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetScheduleManual();
                                CliLog.LogInfo($"'{item}' setting updated.");
                            }
                            else if ("scheduledreboot".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetUpdateScheduledReboot(value);
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("userconsent".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetUserConsentValues(value, item);
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("locksettings".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.EnableDisableLock(value,option);
                                CliLog.LogInfo($"'{item}' setting updated with values '{value}'.");
                            }
                            else if ("customproxy".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetCustomProxyFlagValue(value.Split(','));
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("proxyhost".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // An empty or whitespace value is still passed to the setter; only
                                // the log message changes, to say the value was cleared.
                                configureSettings.SetCustomProxyHostValue(value);
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                                }
                                else
                                {
                                    CliLog.LogInfo($"Cleared the value for '{item}'.");
                                }    
                            }
                            else if ("proxyport".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The port text is split on commas like the other list options,
                                // and an empty value still reaches the setter as one empty entry.
                                configureSettings.SetProxyPortValue(value.Split(','));
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                                }
                                else
                                {
                                    CliLog.LogInfo($"Cleared the value for '{item}'.");
                                }
                            }
                            else if ("proxyusername".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetProxyUserName(value);
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                                }
                                else
                                {
                                    CliLog.LogInfo($"Cleared the value for '{item}'");
                                }
                            }
                            else if ("proxypassword".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Unlike the other branches, the password text itself is never
                                // written to the log; a blank console line is written before the
                                // message.
                                configureSettings.SetProxyPassword(value);
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    Console.WriteLine();
                                    CliLog.LogInfo($"'{item}' setting updated.");
                                }
                                else
                                {
                                    Console.WriteLine();
                                    CliLog.LogInfo($"Cleared the value for '{item}'.");
                                }
                            }
                            else if ("secureproxypassword".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Whether the value counts as set depends on SecureString.Length;
                                // with the empty SecureString from the start of the method the
                                // cleared message is logged.
                                configureSettings.SetSecureProxyPassword(securePasswordValue);
                                if (securePasswordValue.Length > 0)
                                {
                                    Console.WriteLine();
                                    CliLog.LogInfo($"'{item}' setting updated.");
                                }
                                else
                                {
                                    Console.WriteLine();
                                    CliLog.LogInfo($"Cleared the value for '{item}'.");
                                }
                            }
                            else if ("biospassword".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetBiosCredential(value);
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    Console.WriteLine();
                                    CliLog.LogInfo($"'{item}' setting updated.");
                                }
                                else
                                {
                                    Console.WriteLine();
                                    CliLog.LogInfo($"Cleared the value for '{item}'.");
                                }
                            }
                            else if ("securebiospassword".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Same pattern as the secure proxy password: the secure value goes
                                // to the setter, and the message depends only on its length.
                                configureSettings.SetBiosCredentialForSecureCommands(securePasswordValue);
                                if (securePasswordValue.Length > 0)
                                {
                                    Console.WriteLine();
                                    CliLog.LogInfo($"'{item}' setting updated.");
                                }
                                else
                                {
                                    Console.WriteLine();
                                    CliLog.LogInfo($"Cleared the value for '{item}'.");
                                }
                            }
                            else if ("cataloglocation".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Catalog locations are split on ';' rather than ',', so "a;b"
                                // gives two locations.
                                configureSettings.SetSourceLocation(value.Split(';'), item);
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("driverlibrarylocation".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetAdvancedDriverRestoreLocation(value, item);
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("exportsettings".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.ExportSettings(value);
                                // The logged path joins the given folder with the fixed file name,
                                // e.g. "C:\Temp" gives
                                // "C:\Temp\TorritixCommandUpdateSettings.xml".
                                CliLog.LogInfo($"Successfully exported settings to '{Path.Combine(value, "TorritixCommandUpdateSettings.xml")}'.");
                            }
                            else if ("importsettings".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.ImportSettings(value);
                                CliLog.LogInfo($"Successfully imported settings from '{value}'.");
                            }
                            else if ("outputlog".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                continue;
                            }
                            else if ("downloadlocation".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.ConfigureDownloadLocation(value);
                                CliLog.LogInfo($"'{item}' setting updated with value {value}");
                            }
                            else if ("updatetype".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The update filter options split a comma list, e.g. "a,b,c"
                                // becomes three entries for the setter.
                                configureSettings.AssignUpdateTypeValues(value.Split(','));
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("updateseverity".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.AssignRecommendedLevelValues(value.Split(','));
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("updatedevicecategory".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.AssignDeviceCategoryValues(value.Split(','));
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("proxyauthentication".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetProxyAuthenticationValue(value);
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("restoredefaults".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Restoring defaults takes no value; later options in the same
                                // command are still applied after it, in dictionary order.
                                configureSettings.RestoreDefaultSettings();
                                CliLog.LogInfo("Restored settings to program defaults.");
                            }
                            else if ("autosuspendbitlocker".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetAutoSuspendBitLockerValue(value, item);
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else if ("defaultsourcelocation".Equals(option, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configureSettings.SetDefaultSourceLocation(value, item);
                                CliLog.LogInfo($"'{item}' setting updated with value '{value}'.");
                            }
                            else
                            {
                                // Reached when the key matches its regex but names no option
                                // handled above.
                                CliLog.LogInfo($"Invalid option provided: '{item}'.", true);
                                Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                            }
                        }
                        else
                        {
                            CliLog.LogInfo($"Invalid option provided: '{item}'.", true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                        }

                    }
                    // DateTime.Now.ToString() uses the current culture's format, so the stored
                    // text depends on the machine's regional settings.
                    var dateTimeNow = DateTime.Now.ToString();
                    Settings.General.SettingsModifiedTime = dateTimeNow;
                    CliLog.LogInfo("Settings were modified at " + dateTimeNow);
                    // Saving happens once, after every option has been applied, and only if no
                    // exception reached the catch block.
                    Settings.PersistDirtyViewItems();
                }
                else
                {
                    Console.WriteLine();
                    CliLog.LogInfo("Command line options are missing or invalid.", true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                }
            }
            catch (Exception ex)
            {
                // The exception text goes only to the log file through LogDebug, and only when an
                // output log is enabled; the console gets a generic message.
                CliLog.LogDebug(ex.Message, ex);
                CliLog.LogInfo("An error occurred while executing the provided CLI command.", true);
                Program.Exit(ReturnCodes.FatalError);
            }
        }

        /// <summary>
        /// Gets the type of the setting.
        /// </summary>
        /// <param name="optionType">Type of the option.</param>
        /// <returns></returns>
        private Type GetTypeValue(string optionType)
        {
            // Enum.TryParse here is case-sensitive and its result is ignored: on failure
            // settingType stays Unknown, so "ProxyPassword" maps to
            // Settings.General.CustomProxySettings while "proxypassword" returns null.
            Type typeValue = null;
            SettingsModels settingType;
            Enum.TryParse(optionType, out settingType);
            switch (settingType)
            {
                // The proxy group, proxy password and proxy user name all share the custom proxy
                // settings type.
                case SettingsModels.ProxySettings:
                case SettingsModels.ProxyPassword:
                case SettingsModels.ProxyUserName:
                    typeValue = typeof (Settings.General.CustomProxySettings);
                    break;
                case SettingsModels.AdvancedDriverRestoreSettings:
                    typeValue = typeof(Settings.AdvancedDriverRestore);
                    break;
                case SettingsModels.UserConsent:
                case SettingsModels.BiosSettings:
                case SettingsModels.SourceLocationSettings:
                case SettingsModels.DownloadLocationSettings:
                case SettingsModels.BiosEncryptionKey:
                case SettingsModels.SuspendBitLocker:
                    typeValue = typeof(Settings.General);
                    break;
                case SettingsModels.UpdateFilter:
                    typeValue = typeof(Settings.UpdateFilter);
                    break;
                case SettingsModels.Schedule:
                    typeValue = typeof(Settings.Schedule);
                    break;
                case SettingsModels.Unknown:
                    typeValue = null;
                    break;
                // Every named member has a case above, so only a numeric string such as "99",
                // which parses to an undefined value, lands here.
                default:
                    typeValue = null;
                    break;
            }
            return typeValue;
        }

        /// <summary>
        /// Validates the options.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        public bool ValidateOptions<T>(string[] options) where T : struct
        {
            // Each entry is rewritten with an upper-case first letter and the rest in lower case
            // before a case-sensitive parse, so "WEEKLY" is tried as "Weekly".
            T optionType = default(T);
            foreach (string value in options)
            {
               // The first null or whitespace entry returns false at once, as does the first entry
               // that fails to parse.
               if (string.IsNullOrWhiteSpace(value)) 
               {
                   return false;
               }
               if (!Enum.TryParse(value[0].ToString().ToUpper() + value.Substring(1).ToLower(), out optionType))
               {
                  return false;
               }
            }
            // Reached when every entry parsed; an empty array also returns true.
            return true;
        }

        /// <summary>
        /// Validates the options.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        public bool ValidateOptions<T>(string options) where T: struct 
        {
            // This overload parses ignoring case, so "weekly" and "WEEKLY" both succeed without
            // any rewriting.
            T optionType = default(T);
            return Enum.TryParse(options, true, out optionType);
        }
    }
}
