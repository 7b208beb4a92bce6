using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Torritix.Asimov.FrameworkCore.Utility
{
    /// <summary>
    /// Prepares text for the log.
    /// </summary>
    public static class StringEx
    {
        /// <summary>
        /// Removes the control characters but line breaks and tabs; null gives an empty string.
        /// </summary>
        public static string SanitizeString(string text)
        {
            // CR, LF and tab stay, so text over several lines keeps its form; every other control
            // character is dropped.
            return text == null ? string.Empty : new string(text.Where(c => !char.IsControl(c) || c == '\n' || c == '\r' || c == '\t').ToArray());
        }

        /// <summary>
        /// Masks each of the user names in the message, case aside.
        /// </summary>
        public static string ObfuscateUserName(string message, IEnumerable<string> userNames)
        {
            // Null and empty names are skipped, since an empty pattern would match at every
            // position.
            foreach (var userName in (userNames ?? Enumerable.Empty<string>()).Where(name => !string.IsNullOrEmpty(name)))
            {
                // Escaped so that characters like '.' match only themselves; the mask keeps the
                // length, so 'bob' becomes '***'.
                message = Regex.Replace(message, Regex.Escape(userName), new string('*', userName.Length), RegexOptions.IgnoreCase);
            }
            return message;
        }

        /// <summary>
        /// A newline where the text holds something, else an empty string.
        /// </summary>
        public static string InsertNewlineIfStringNotNullOrEmpty(string text)
        {
            // Whitespace-only text counts as holding something.
            return string.IsNullOrEmpty(text) ? string.Empty : Environment.NewLine;
        }
    }
}
