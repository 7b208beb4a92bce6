/*
 * Covers how the CLI starts: a valid /configure run saves its setting and exits with Normal, and
 * each kind of command-line error ends with its own return code and message.
 */
using System.IO;
using Torritix.DCU.CLI;
using Xunit;

namespace TorritixDCUCLI.Tests
{
    public sealed class StartTests : CliRun
    {
        [Fact]
        public void ConfigureSavesAGoodOptionAndExitsNormally()
        {
            var (exitCode, output) = Run("/configure", "-userConsent=disable");

            Assert.Equal(Status(ReturnCodes.Normal), exitCode);
            Assert.Contains("'-userConsent' setting updated with value 'disable'.", output);
            Assert.Equal("Disable", Setting("General/UserConsent"));
        }

        /// <summary>
        /// "-silent" and "-Silent" count as the same option, "/configure" with no options is an
        /// error, and in the last row the -userConsent message still prints even though the command
        /// fails and nothing is saved.
        /// </summary>
        [Theory]
        [InlineData(new string[0], ReturnCodes.ParseNoInputArgumentsError, "No command line arguments were provided.")]
        [InlineData(new[] { "/scan" }, ReturnCodes.ParseInvalidCommandsProvidedError, "Invalid command provided: '/scan'.")]
        [InlineData(new[] { "-userConsent=disable", "/configure" }, ReturnCodes.ParseNoCommandsProvidedError, "No command provided before '-userConsent=disable'.")]
        [InlineData(new[] { "/configure", "-silent", "-Silent" }, ReturnCodes.ParseInvalidDuplicateOptionError, "Option provided more than once: '-Silent'.")]
        [InlineData(new[] { "/configure" }, ReturnCodes.ParseInvalidOptionsError, "Command line options are missing or invalid.")]
        [InlineData(new[] { "/configure", "-userConsent=disable", "-x" }, ReturnCodes.ParseInvalidOptionsError, "Invalid option provided: '-x'.")]
        [InlineData(new[] { "/configure", "-userConsent=disable", "-secureEncryptionKey" }, ReturnCodes.ParseInvalidOptionsError, "'-userConsent' setting updated with value 'disable'.")]
        public void CommandLineErrorsEndWithTheirReturnCodeAndSaveNothing(string[] args, ReturnCodes returnCode, string message)
        {
            // The array is passed as the params argument itself, so the empty row starts the CLI
            // with no arguments.
            var (exitCode, output) = Run(args);

            Assert.Equal(Status(returnCode), exitCode);
            Assert.Contains(message, output);
            Assert.False(File.Exists(SettingsFile));
        }
    }
}
