using System.Collections.Generic;

namespace Torritix.DCU.CLI
{
    /// <summary>
    /// One command of the command line with its options.
    /// </summary>
    public class CommandInfo
    {
        /// <summary>
        /// The command's name, without its leading '/'.
        /// </summary>
        public string Command { get; set; }

        /// <summary>
        /// Each option as typed, with its leading '-', holding what follows its '=' (empty where nothing does);
        /// null when the command has no option.
        /// </summary>
        public Dictionary<string, string> CommandOption { get; set; }
    }
}
