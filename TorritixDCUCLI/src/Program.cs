using System;
using System.Linq;
using System.Security;
using Torritix.DCU.CLI.Configuration;
using Torritix.DCU.CLI.Log;

namespace Torritix.DCU.CLI
{
    /// <summary>
    /// The start of the Torritix Command Update CLI.
    /// </summary>
    public static class Program
    {
        private static readonly string[] SecurePasswordOptions = { "securebiospassword", "secureproxypassword", "securepassword" };

        /// <summary>
        /// The password asked for when a -secure password option is given.
        /// </summary>
        public static SecureString SecurePasswordValue { get; private set; } = new SecureString();

        /// <summary>
        /// The encryption key asked for when -secureEncryptionKey is given.
        /// </summary>
        public static SecureString SecureEncryptionKeyValue { get; private set; } = new SecureString();

        public static void Main(string[] args)
        {
            // Logging is set up once, before any command runs, so that -silent and -outputLog
            // govern the messages of every command.
            var commands = Arguments.Parse(args);
            CliLog.ConfigureLogSilent(commands);
            foreach (var command in commands)
            {
                // "-secureBiosPassword" becomes "securebiospassword", so matching ignores case. A
                // command without options gives null, and the "== true" checks below then read
                // null as false.
                var options = command.CommandOption?.Keys.Select(key => key.Substring(1).ToLowerInvariant()).ToList();
                // Any number of these options leads to one prompt and one shared value.
                if (options?.Intersect(SecurePasswordOptions).Any() == true)
                {
                    // The value must be read before ConfigureCliSettings runs, since that call
                    // takes it from this property.
                    SecurePasswordValue = ReadSecureValue("Enter the password: ");
                }
                if (options?.Contains("secureencryptionkey") == true)
                {
                    SecureEncryptionKeyValue = ReadSecureValue("Enter the encryption key: ");
                }
                new ConfigureSettings().ConfigureCliSettings(command.CommandOption);
            }
            // Only reached when every command has been configured.
            Exit(ReturnCodes.Normal);
        }

        /// <summary>
        /// Ends the program with the return code as its exit status.
        /// </summary>
        public static void Exit(ReturnCodes returnCode)
        {
            // Code after a call to Exit never runs.
            Environment.Exit((int)returnCode);
        }

        /// <summary>
        /// Writes a message to the standard output.
        /// </summary>
        public static void SendMessageToConsole(string message, bool newline = true)
        {
            if (newline)
            {
                Console.WriteLine(message);
            }
            else
            {
                Console.Write(message);
            }
        }

        /// <summary>
        /// Asks for a secret value: typed without echo, or one line where the standard input is redirected.
        /// </summary>
        private static SecureString ReadSecureValue(string prompt)
        {
            SendMessageToConsole(prompt, false);
            var value = new SecureString();
            // Console.ReadKey cannot read redirected input, so piped input is taken as a single
            // line instead. At end of stream ReadLine gives null, and the value is then empty.
            if (Console.IsInputRedirected)
            {
                foreach (var character in Console.ReadLine() ?? string.Empty)
                {
                    value.AppendChar(character);
                }
            }
            else
            {
                // Keys are intercepted, so nothing is echoed, and Enter ends the value.
                for (var key = Console.ReadKey(true); key.Key != ConsoleKey.Enter; key = Console.ReadKey(true))
                {
                    // Backspace on an empty value is ignored. Other control keys such as Tab or
                    // Escape are dropped rather than stored.
                    if (key.Key == ConsoleKey.Backspace && value.Length > 0)
                    {
                        value.RemoveAt(value.Length - 1);
                    }
                    else if (!char.IsControl(key.KeyChar))
                    {
                        value.AppendChar(key.KeyChar);
                    }
                }
            }
            // Read-only, so code that receives the value cannot alter it.
            value.MakeReadOnly();
            return value;
        }
    }
}
