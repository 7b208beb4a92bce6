using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using Torritix.DCU.CLI;

namespace TorritixDCUCLI.Tests
{
    /// <summary>
    /// Runs the built CLI as a process, with HOME in a temporary folder of each test's own.
    /// </summary>
    public abstract class CliRun : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so each test gets its own folder and no settings
        /// leak between tests. Dispose removes the folder.
        /// </summary>
        public string Home { get; } = Directory.CreateTempSubdirectory("dcu-cli-").FullName;

        public string SettingsFile => Path.Combine(Home, ".config", "Torritix", "TorritixCommandUpdateSettings.xml");

        /// <summary>
        /// The exit status that a caller sees for a return code.
        /// </summary>
        public static int Status(ReturnCodes returnCode) => (int)returnCode % 256;

        /// <summary>
        /// An empty line is still written, so a prompt in the CLI sees an empty value rather than
        /// waiting.
        /// </summary>
        public (int ExitCode, string Output) Run(params string[] args) => RunWithInput(string.Empty, args);

        public (int ExitCode, string Output) RunWithInput(string input, params string[] args)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "TorritixDCUCLI.dll"));
            foreach (var arg in args)
            {
                start.ArgumentList.Add(arg);
            }
            start.Environment["HOME"] = Home;
            start.Environment.Remove("XDG_CONFIG_HOME");
            using var process = Process.Start(start);
            // Closing the input after one line means any further read hits end of stream, and the
            // process cannot block on a prompt.
            process.StandardInput.WriteLine(input);
            process.StandardInput.Close();
            // Output is read to the end before WaitForExit, so a full pipe cannot stall the child
            // while this side waits for it.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, output);
        }

        /// <summary>
        /// A setting's value in a settings file, by its path below the root.
        /// </summary>
        public string Setting(string path, string file = null) => XDocument.Load(file ?? SettingsFile).Root.XPathSelectElement(path)?.Value;

        public void Dispose() => Directory.Delete(Home, true);
    }
}
