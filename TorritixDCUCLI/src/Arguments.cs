/*
 * Turns the argument array into an ordered list of CommandInfo, grouping each '-' option under the
 * most recent '/' command. The first malformed argument goes to Stop, with its own return code for
 * each kind of error. Option names are checked only later, against the lowercase Options table,
 * through GetOptRegexPattern and IsValidMatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Torritix.DCU.CLI
{
    /// <summary>
    /// Parses the command line into commands and their options.
    /// </summary>
    public static class Arguments
    {
        /// <summary>
        /// Compared case-insensitively in Parse, so "/CONFIGURE" is accepted; CommandInfo keeps the
        /// name as typed.
        /// </summary>
        private static readonly string[] Commands = { "configure" };

        /// <summary>
        /// Lowercase names. The Contains in GetOptRegexPattern is case-sensitive, so the name
        /// passed there must already be lowercase, though the resulting pattern matches any case.
        /// </summary>
        private static readonly string[] Options =
        {
            "scheduleauto", "schedulemanual", "scheduleweekly", "schedulemonthly", "scheduleaction", "scheduledreboot",
            "userconsent", "locksettings", "autosuspendbitlocker",
            "customproxy", "proxyhost", "proxyport", "proxyauthentication", "proxyusername", "proxypassword", "secureproxypassword",
            "biospassword", "securebiospassword", "securepassword", "secureencryptionkey",
            "cataloglocation", "defaultsourcelocation", "downloadlocation", "advanceddriverrestore", "driverlibrarylocation",
            "updatetype", "updateseverity", "updatedevicecategory",
            "exportsettings", "importsettings", "restoredefaults", "outputlog", "silent"
        };

        /// <summary>
        /// Parses the arguments: each command starts with '/', each of its options with '-', a value follows '='.
        /// Ends the program with a message and its return code where the arguments cannot be parsed.
        /// </summary>
        public static List<CommandInfo> Parse(string[] args)
        {
            // After this check the loop needs the first argument to be a command.
            if (args.Length == 0)
            {
                Stop("No command line arguments were provided.", ReturnCodes.ParseNoInputArgumentsError);
            }
            var commands = new List<CommandInfo>();
            foreach (var arg in args)
            {
                if (arg.StartsWith("/"))
                {
                    var name = arg.Substring(1);
                    if (!Commands.Contains(name, StringComparer.OrdinalIgnoreCase))
                    {
                        Stop($"Invalid command provided: '{arg}'.", ReturnCodes.ParseInvalidCommandsProvidedError);
                    }
                    // Duplicates are compared case-insensitively, so "/configure /Configure" goes
                    // to the duplicate-command code.
                    if (commands.Any(command => command.Command.Equals(name, StringComparison.OrdinalIgnoreCase)))
                    {
                        Stop($"Command provided more than once: '{arg}'.", ReturnCodes.ParseInvalidDuplicateCommandError);
                    }
                    commands.Add(new CommandInfo { Command = name });
                }
                else if (commands.Count == 0)
                {
                    // Reached for any argument before the first '/' command, e.g. "-silent
                    // /configure".
                    Stop($"No command provided before '{arg}'.", ReturnCodes.ParseNoCommandsProvidedError);
                }
                else if (!arg.StartsWith("-"))
                {
                    // After a command, each argument must start with '-'; a bare "Mon" stops here,
                    // so several values must share one argument after '='.
                    Stop($"Invalid option syntax: '{arg}'.", ReturnCodes.ParseInvalidOptionSyntaxError);
                }
                else
                {
                    var command = commands.Last();
                    // Splits at the first '=' only: "-proxyHost=a=b" gives option "-proxyHost"
                    // with value "a=b", and "-silent" gives an empty value.
                    var separator = arg.IndexOf('=');
                    var option = separator < 0 ? arg : arg.Substring(0, separator);
                    // Created on a command's first option, so a command without options keeps
                    // null; the comparer makes "-Silent" and "-silent" one key.
                    command.CommandOption ??= new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    if (command.CommandOption.ContainsKey(option))
                    {
                        Stop($"Option provided more than once: '{option}'.", ReturnCodes.ParseInvalidDuplicateOptionError);
                    }
                    // Any name starting with '-' is stored here; it is not checked against
                    // Options.
                    command.CommandOption[option] = separator < 0 ? string.Empty : arg.Substring(separator + 1);
                }
            }
            return commands;
        }

        /// <summary>
        /// Gets the pattern that an option as typed matches, for an option name in lower case; null for an unknown option.
        /// </summary>
        public static string GetOptRegexPattern(string option)
        {
            // The pattern anchors the whole argument and ignores case: for "scheduleauto" it
            // matches "-scheduleAuto" but not "--scheduleauto" or "-scheduleauto=x", so the option
            // key without its value must be passed. The name is not escaped; the table holds only
            // letters.
            return Options.Contains(option) ? $"^-(?i:{option})$" : null;
        }

        /// <summary>
        /// Checks an option as typed against its pattern.
        /// </summary>
        public static bool IsValidMatch(string item, string pattern)
        {
            // The null pattern of an unknown option gives false rather than reaching
            // Regex.IsMatch.
            return pattern != null && Regex.IsMatch(item, pattern);
        }

        private static void Stop(string message, ReturnCodes returnCode)
        {
            // The message is written before Program.Exit is called with the code.
            Program.SendMessageToConsole(message);
            Program.Exit(returnCode);
        }
    }
}
