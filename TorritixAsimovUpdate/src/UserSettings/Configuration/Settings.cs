/*
 * Each nested static property maps to a slash-separated key. Its getter reads that key from a
 * lazily loaded dictionary over the settings XML, falling back to the Defaults table, and every
 * value stored is marked dirty. Setters, Import and RestoreDefaults all go through Store, so
 * nothing reaches disk until PersistDirtyViewItems merges the dirty keys into the file; Export
 * instead writes every known key to another file. Read and Write translate between nested XML
 * elements and these keys, so the nesting of elements mirrors each key's path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace Torritix.Asimov.UserSettings.Configuration
{
    /// <summary>
    /// The user's settings, kept in one XML file in the user's application data folder.
    /// Each is read from the file on first use; those that are set are written back by PersistDirtyViewItems.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Name of the settings file, and of the file that Export writes.
        /// </summary>
        public const string SETTINGS_FILE_NAME = "TorritixCommandUpdateSettings.xml";

        /// <summary>
        /// Read requires this name on the root element, and new documents are given it; a file with
        /// any other root is rejected by Read with InvalidDataException.
        /// </summary>
        private const string ROOT_ELEMENT = "TorritixCommandUpdateSettings";

        /// <summary>
        /// The program default of each setting, keyed by its path in the file.
        /// </summary>
        private static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>
        {
            ["General/SettingsModifiedTime"] = "",
            ["General/UserConsent"] = "Enable",
            ["General/LockSettings"] = "Disable",
            ["General/AutoSuspendBitLocker"] = "Enable",
            ["General/BiosPassword"] = "",
            ["General/CatalogLocation"] = "",
            ["General/DefaultSourceLocation"] = "Enable",
            ["General/DownloadLocation"] = "",
            ["General/CustomProxySettings/CustomProxy"] = "Disable",
            ["General/CustomProxySettings/ProxyHost"] = "",
            ["General/CustomProxySettings/ProxyPort"] = "",
            ["General/CustomProxySettings/ProxyAuthentication"] = "Disable",
            ["General/CustomProxySettings/ProxyUserName"] = "",
            ["General/CustomProxySettings/ProxyPassword"] = "",
            ["Schedule/ScheduleMode"] = "Auto",
            ["Schedule/WeekDay"] = "",
            ["Schedule/DayOfMonth"] = "",
            ["Schedule/Time"] = "",
            ["Schedule/ScheduleAction"] = "NotifyAvailableUpdates",
            ["Schedule/ScheduledReboot"] = "Disable",
            ["UpdateFilter/UpdateType"] = "",
            ["UpdateFilter/UpdateSeverity"] = "",
            ["UpdateFilter/UpdateDeviceCategory"] = "",
            ["AdvancedDriverRestore/Status"] = "Enable",
            ["AdvancedDriverRestore/DriverLibraryLocation"] = ""
        };

        /// <summary>
        /// Keys stored since the last completed PersistDirtyViewItems; being a set, a key set twice
        /// is written once.
        /// </summary>
        private static readonly HashSet<string> DirtyItems = new HashSet<string>();

        /// <summary>
        /// Null until first used; setters write into it, so once loaded it holds the file's values
        /// overlaid with unsaved changes.
        /// </summary>
        private static Dictionary<string, string> values;

        /// <summary>
        /// Loads the file once, on the first get or set; a missing file gives an empty dictionary,
        /// so every get falls back to Defaults. Later changes to the file are not picked up.
        /// </summary>
        private static Dictionary<string, string> Values => values ??= File.Exists(SettingsFilePath) ? Read(SettingsFilePath) : new Dictionary<string, string>();

        /// <summary>
        /// SpecialFolderOption.Create makes the per-user application data folder if it is missing;
        /// the Torritix subfolder is made only by PersistDirtyViewItems.
        /// </summary>
        private static string SettingsFilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Torritix", SETTINGS_FILE_NAME);

        public static class General
        {
            /// <summary>
            /// The group is the first segment of each key, and the property's own name, passed by
            /// CallerMemberName to Get and Set, is the last: UserConsent reads
            /// "General/UserConsent".
            /// </summary>
            private const string Group = nameof(General);

            public static string SettingsModifiedTime { get => Get(Group); set => Set(Group, value); }

            public static string UserConsent { get => Get(Group); set => Set(Group, value); }

            public static string LockSettings { get => Get(Group); set => Set(Group, value); }

            public static string AutoSuspendBitLocker { get => Get(Group); set => Set(Group, value); }

            public static string BiosPassword { get => Get(Group); set => Set(Group, value); }

            /// <summary>
            /// The catalog locations, separated by ';'.
            /// </summary>
            public static string CatalogLocation { get => Get(Group); set => Set(Group, value); }

            public static string DefaultSourceLocation { get => Get(Group); set => Set(Group, value); }

            public static string DownloadLocation { get => Get(Group); set => Set(Group, value); }

            public static class CustomProxySettings
            {
                /// <summary>
                /// Written out in full because the nested class needs the whole path: ProxyPort
                /// here resolves to "General/CustomProxySettings/ProxyPort".
                /// </summary>
                private const string Group = "General/CustomProxySettings";

                public static string CustomProxy { get => Get(Group); set => Set(Group, value); }

                public static string ProxyHost { get => Get(Group); set => Set(Group, value); }

                public static string ProxyPort { get => Get(Group); set => Set(Group, value); }

                public static string ProxyAuthentication { get => Get(Group); set => Set(Group, value); }

                public static string ProxyUserName { get => Get(Group); set => Set(Group, value); }

                public static string ProxyPassword { get => Get(Group); set => Set(Group, value); }
            }
        }

        public static class Schedule
        {
            private const string Group = nameof(Schedule);

            /// <summary>
            /// Auto, Manual, Weekly or Monthly.
            /// </summary>
            public static string ScheduleMode { get => Get(Group); set => Set(Group, value); }

            public static string WeekDay { get => Get(Group); set => Set(Group, value); }

            public static string DayOfMonth { get => Get(Group); set => Set(Group, value); }

            public static string Time { get => Get(Group); set => Set(Group, value); }

            public static string ScheduleAction { get => Get(Group); set => Set(Group, value); }

            public static string ScheduledReboot { get => Get(Group); set => Set(Group, value); }
        }

        public static class UpdateFilter
        {
            private const string Group = nameof(UpdateFilter);

            /// <summary>
            /// The update types to take, separated by ','; empty for all.
            /// </summary>
            public static string UpdateType { get => Get(Group); set => Set(Group, value); }

            public static string UpdateSeverity { get => Get(Group); set => Set(Group, value); }

            public static string UpdateDeviceCategory { get => Get(Group); set => Set(Group, value); }
        }

        public static class AdvancedDriverRestore
        {
            private const string Group = nameof(AdvancedDriverRestore);

            public static string Status { get => Get(Group); set => Set(Group, value); }

            public static string DriverLibraryLocation { get => Get(Group); set => Set(Group, value); }
        }

        /// <summary>
        /// Writes the settings that were set to the settings file.
        /// </summary>
        public static void PersistDirtyViewItems()
        {
            // Starting from the file on disk keeps every key that was not set in this session
            // exactly as it is stored there.
            var file = SettingsFilePath;
            var document = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement(ROOT_ELEMENT));
            Write(document, DirtyItems);
            // The Torritix subfolder may not exist yet on a first save.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            document.Save(file);
            // Cleared only after Save returns, so if saving throws, the keys stay dirty and a
            // later call writes them again.
            DirtyItems.Clear();
        }

        /// <summary>
        /// Writes every setting to a file in the form of the settings file.
        /// </summary>
        public static void Export(string file)
        {
            // A fresh document, so the export holds only the known keys, each with its current
            // value (the file's value, else the default) through ValueOf in Write.
            var document = new XDocument(new XElement(ROOT_ELEMENT));
            Write(document, Defaults.Keys);
            document.Save(file);
        }

        /// <summary>
        /// Sets each setting that a file in the form of the settings file holds.
        /// </summary>
        public static void Import(string file)
        {
            // Read throws XmlException for malformed XML and InvalidDataException for a wrong
            // root, both before the loop, so such a file stores nothing.
            foreach (var setting in Read(file))
            {
                // Keys not in Defaults are dropped: a leaf <General><Unknown/></General> gives
                // "General/Unknown" and is ignored. Kept keys become dirty and reach disk only
                // through PersistDirtyViewItems.
                if (Defaults.ContainsKey(setting.Key))
                {
                    Store(setting.Key, setting.Value);
                }
            }
        }

        /// <summary>
        /// Sets every setting back to its program default.
        /// </summary>
        public static void RestoreDefaults()
        {
            foreach (var setting in Defaults)
            {
                // Store marks each key dirty, so the next PersistDirtyViewItems writes every
                // default into the file.
                Store(setting.Key, setting.Value);
            }
        }

        /// <summary>
        /// The property name must match a key in Defaults: after a rename, a key absent from both
        /// the file and Defaults makes ValueOf throw KeyNotFoundException.
        /// </summary>
        private static string Get(string group, [CallerMemberName] string name = null)
        {
            return ValueOf(group + "/" + name);
        }

        private static void Set(string group, string value, [CallerMemberName] string name = null)
        {
            Store(group + "/" + name, value);
        }

        private static string ValueOf(string key)
        {
            // A value in the file wins even when empty; an empty <UserConsent/> reads "" and not
            // "Enable". Only a key missing from the file falls back to its default.
            return Values.TryGetValue(key, out var value) ? value : Defaults[key];
        }

        private static void Store(string key, string value)
        {
            // Null becomes empty, so Write never assigns null to XElement.Value, which would
            // throw.
            Values[key] = value ?? string.Empty;
            DirtyItems.Add(key);
        }

        /// <summary>
        /// Reads the value of each element without children, keyed by its path below the root.
        /// </summary>
        private static Dictionary<string, string> Read(string file)
        {
            // XDocument.Load throws for a missing file or malformed XML. The comparison converts
            // the string to an XName with no namespace.
            var root = XDocument.Load(file).Root;
            if (root.Name != ROOT_ELEMENT)
            {
                throw new InvalidDataException($"'{file}' does not hold settings.");
            }
            var settings = new Dictionary<string, string>();
            foreach (var element in root.Descendants())
            {
                // Only leaves carry values; an element with children is a group and adds only its
                // name to the paths below it.
                if (!element.HasElements)
                {
                    var path = new List<string>();
                    // Walks up to the root without including it, inserting at the front so the
                    // path reads top-down: <ProxyPort> under <CustomProxySettings> under <General>
                    // gives "General/CustomProxySettings/ProxyPort".
                    for (var node = element; node != root; node = node.Parent)
                    {
                        path.Insert(0, node.Name.LocalName);
                    }
                    // Where two leaves share a path, the later one's text is kept.
                    settings[string.Join("/", path)] = element.Value;
                }
            }
            return settings;
        }

        private static void Write(XDocument document, IEnumerable<string> keys)
        {
            foreach (var key in keys)
            {
                var element = document.Root;
                // Element returns the first child of that name and a missing one is added, so an
                // existing file's groups are reused and new groups are created as needed.
                foreach (var name in key.Split('/'))
                {
                    var child = element.Element(name);
                    if (child == null)
                    {
                        element.Add(child = new XElement(name));
                    }
                    element = child;
                }
                // Replaces the leaf's content with the key's current value.
                element.Value = ValueOf(key);
            }
        }
    }
}
