/*
 * Checks that options from several setting groups are saved in a normal form and that one bad
 * value fails its whole command, leaving the saved file unchanged. It also checks that a secure
 * BIOS password is read from the standard input and is not echoed.
 */
using System.IO;
using Torritix.DCU.CLI;
using Xunit;

namespace TorritixDCUCLI.Tests
{
    public sealed class SettingsTests : CliRun
    {
        /// <summary>
        /// The expected values show how input is changed when saved: "tue" becomes "Tuesday",
        /// "ENABLE" becomes "Enable", "bios,DRIVER" becomes "Bios,Driver".
        /// </summary>
        [Theory]
        [InlineData("-scheduleWeekly=tue,10:15", "Schedule/WeekDay", "Tuesday", "-scheduleWeekly=Mon,10:10", ReturnCodes.ParseInvalidOptionDataError)]
        [InlineData("-lockSettings=ENABLE", "General/LockSettings", "Enable", "-userConsent=maybe", ReturnCodes.ParseInvalidOptionDataError)]
        [InlineData("-proxyPort=8080", "General/CustomProxySettings/ProxyPort", "8080", "-proxyPort=0", ReturnCodes.ParseInvalidOptionDataError)]
        [InlineData("-downloadLocation=/tmp/updates", "General/DownloadLocation", "/tmp/updates", "-catalogLocation=/no/such/catalog.xml", ReturnCodes.ParseInvalidCatalogError)]
        [InlineData("-driverLibraryLocation=https://downloads.example/library.cab", "AdvancedDriverRestore/DriverLibraryLocation", "https://downloads.example/library.cab", "-driverLibraryLocation=library.zip", ReturnCodes.ParseInvalidOptionDataError)]
        [InlineData("-updateType=bios,DRIVER", "UpdateFilter/UpdateType", "Bios,Driver", "-updateSeverity=security,urgent", ReturnCodes.ParseInvalidOptionDataError)]
        public void AGroupSavesItsSettingAndABadValueSavesNothingOfItsCommand(string option, string path, string expected, string badOption, ReturnCodes returnCode)
        {
            Assert.Equal(0, Run("/configure", option).ExitCode);
            Assert.Equal(expected, Setting(path));
            var saved = File.ReadAllText(SettingsFile);

            // -restoreDefaults comes first, so an unchanged file proves the bad option stopped the
            // reset as well.
            var (exitCode, output) = Run("/configure", "-restoreDefaults", badOption);

            Assert.Equal(Status(returnCode), exitCode);
            // The error names the option in quotes followed by ": '", for example "'-proxyPort':
            // '" for "-proxyPort=0".
            Assert.Contains($"'{badOption.Split('=')[0]}': '", output);
            Assert.Equal(saved, File.ReadAllText(SettingsFile));
        }

        [Fact]
        public void ASecureBiosPasswordIsAskedForKeptAndNeverPrinted()
        {
            // The standard input is redirected, so ReadSecureValue reads "s3cret" as one line
            // instead of reading single keys.
            var (exitCode, output) = RunWithInput("s3cret", "/configure", "-secureBiosPassword");

            Assert.Equal(0, exitCode);
            Assert.Contains("'-secureBiosPassword' setting updated.", output);
            Assert.DoesNotContain("s3cret", output);
            Assert.Equal("s3cret", Setting("General/BiosPassword"));
            // The input has one line for two prompts, so the password gets "s3cret" and the
            // encryption key reads end of input, which Program turns into an empty value.
            Assert.Contains("'-secureBiosPassword' setting updated.", RunWithInput("s3cret", "/configure", "-secureBiosPassword", "-secureEncryptionKey").Output);
        }
    }
}
