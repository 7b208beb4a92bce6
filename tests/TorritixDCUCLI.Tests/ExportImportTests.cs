/*
 * Runs the CLI's /configure command with -exportSettings and -importSettings and reads the XML
 * files that come out. CliRun gives every test instance its own temporary HOME, so settings saved
 * by one run carry over only to later runs in the same test. The round-trip test sets values,
 * exports them, restores the defaults, imports the export and then exports again to compare. The
 * theory gives the CLI bad or missing files and expects a matching exit status and message, with
 * no settings file saved.
 */
using System.IO;
using Torritix.DCU.CLI;
using Xunit;

namespace TorritixDCUCLI.Tests
{
    public sealed class ExportImportTests : CliRun
    {
        /// <summary>
        /// Export is given a folder and is expected to write TorritixCommandUpdateSettings.xml
        /// inside it; a new subfolder per call keeps the exports apart.
        /// </summary>
        private string Export(string name)
        {
            var folder = Directory.CreateDirectory(Path.Combine(Home, name)).FullName;
            Assert.Equal(0, Run("/configure", $"-exportSettings={folder}").ExitCode);
            return Path.Combine(folder, "TorritixCommandUpdateSettings.xml");
        }

        [Fact]
        public void ExportedSettingsComeBackByImportAfterRestoringTheDefaults()
        {
            // These values all differ from the defaults, so the comparison after the import can
            // tell a real import from settings that were never changed.
            Assert.Equal(0, Run("/configure", "-userConsent=disable", "-scheduleMonthly=28,23:45", "-updateDeviceCategory=audio,video").ExitCode);
            var exported = Export("first");

            Assert.Equal(0, Run("/configure", "-restoreDefaults").ExitCode);
            // The export taken after -restoreDefaults shows Enable and Auto, which differ from the
            // values set above.
            var defaults = Export("defaults");
            Assert.Equal("Enable", Setting("General/UserConsent", defaults));
            Assert.Equal("Auto", Setting("Schedule/ScheduleMode", defaults));

            Assert.Equal(0, Run("/configure", $"-importSettings={exported}").ExitCode);
            var again = Export("again");
            // The input "audio,video" is expected in the file as "Audio,Video", so values are
            // compared after they have been saved.
            Assert.Equal("Audio,Video", Setting("UpdateFilter/UpdateDeviceCategory", exported));
            foreach (var path in new[] { "General/UserConsent", "Schedule/ScheduleMode", "Schedule/DayOfMonth", "Schedule/Time", "UpdateFilter/UpdateDeviceCategory" })
            {
                Assert.Equal(Setting(path, exported), Setting(path, again));
            }
        }

        [Theory]
        [InlineData(null, "-importSettings", ReturnCodes.ConfigureImportSettingsError, "Invalid file provided")]
        [InlineData("not xml", "-importSettings", ReturnCodes.ConfigureImportSettingsError, "Invalid file provided")]
        [InlineData("<Other><General><UserConsent>Disable</UserConsent></General></Other>", "-importSettings", ReturnCodes.ConfigureImportSettingsError, "Invalid file provided")]
        [InlineData(" \n", "-importSettings", ReturnCodes.ConfigureImportSettingsError, "Empty file provided")]
        [InlineData(null, "-exportSettings", ReturnCodes.ConfigureExportSettingsError, "Unable to export settings")]
        public void ImportAndExportErrorsEndWithTheirReturnCode(string content, string option, ReturnCodes returnCode, string message)
        {
            // When content is null no file is written, so the import finds no file and the export
            // gets a path that is not a folder.
            var file = Path.Combine(Home, "settings.xml");
            if (content != null)
            {
                File.WriteAllText(file, content);
            }

            // The valid -userConsent option is included so that the check below can show the
            // failing option keeps it from being saved too.
            var (exitCode, output) = Run("/configure", "-userConsent=disable", $"{option}={file}");

            // Status takes the return code modulo 256, the part a process exit status keeps; for
            // example a code of 300 would be seen as 44.
            Assert.Equal(Status(returnCode), exitCode);
            Assert.Contains(message, output);
            Assert.False(File.Exists(SettingsFile));
        }
    }
}
