/*
 * Checks -outputLog and -silent by comparing the console output with a run.log file under the
 * test's Home. The tests cover masked user names, a log rewritten on every run, silent runs that
 * print only errors, a log path without the .log extension being refused, and an exception written
 * to the log.
 */
using System;
using System.IO;
using Torritix.DCU.CLI;
using Xunit;

namespace TorritixDCUCLI.Tests
{
    public sealed class LogTests : CliRun
    {
        private string LogFile => Path.Combine(Home, "run.log");

        [Fact]
        public void TheOutputLogHoldsEachMessageWithTheUserNameMaskedAndStartsAfreshEachRun()
        {
            // This first run writes to the same log, so finding only two lines after the second
            // run shows the file is replaced rather than added to.
            Assert.Equal(0, Run("/configure", "-userConsent=enable", $"-outputLog={LogFile}").ExitCode);
            // The current user name is used as the proxy user name, so the log line must show it
            // as asterisks.
            var (exitCode, output) = Run("/configure", $"-proxyUserName={Environment.UserName}", $"-outputLog={LogFile}");

            Assert.Equal(0, exitCode);
            var lines = File.ReadAllLines(LogFile);
            Assert.Equal(2, lines.Length);
            // The pattern is a bracketed timestamp, " : ", the message with a masked value, and a
            // trailing space.
            Assert.Matches(@"^\[\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\] : '-proxyUserName' setting updated with value '\*+'\. $", lines[0]);
            // Substring(24) removes the "[yyyy-MM-dd HH:mm:ss] : " prefix, which is 21 plus 3
            // characters, so the rest of the line must also appear on the console.
            Assert.Contains(lines[1].Substring(24).Trim(), output);
            Assert.DoesNotContain(Environment.UserName, lines[0]);
        }

        [Fact]
        public void SilentShowsOnlyErrorsWhileTheLogGetsEveryMessage()
        {
            var (exitCode, output) = Run("/configure", "-userConsent=enable", "-silent", $"-outputLog={LogFile}");

            Assert.Equal(0, exitCode);
            Assert.Equal(string.Empty, output);
            Assert.Contains("'-userConsent' setting updated with value 'enable'.", File.ReadAllText(LogFile));

            // This run writes no log, yet the error for a bad value still prints even with
            // -silent.
            output = Run("/configure", "-silent", "-userConsent=maybe").Output;
            Assert.Contains("Invalid values provided for option '-userConsent': 'maybe'.", output);
        }

        [Fact]
        public void AnOutputLogOfAnotherExtensionIsRefusedAndTheCommandStillRuns()
        {
            var textFile = Path.Combine(Home, "run.txt");

            var (exitCode, output) = Run("/configure", "-userConsent=disable", $"-outputLog={textFile}");

            Assert.Equal(0, exitCode);
            Assert.Contains("Invalid file format provided for output log", output);
            // The refused log file is never created, and -userConsent is still saved to the
            // default settings file.
            Assert.False(File.Exists(textFile));
            Assert.Equal("Disable", Setting("General/UserConsent"));
        }

        [Fact]
        public void AFailedCommandLogsItsException()
        {
            // The settings file is filled with text that is not XML, so the run fails with
            // FatalError and the log holds the XmlException type name.
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            File.WriteAllText(SettingsFile, "not xml");

            var (exitCode, output) = Run("/configure", "-userConsent=disable", $"-outputLog={LogFile}");

            Assert.Equal(Status(ReturnCodes.FatalError), exitCode);
            Assert.Contains("An error occurred while executing the provided CLI command.", output);
            Assert.Contains("System.Xml.XmlException", File.ReadAllText(LogFile));
        }
    }
}
