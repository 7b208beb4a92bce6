using System;
using System.Collections.Generic;

namespace Torritix.Asimov.Configuration
{
    /// <summary>
    /// Gives the state monitor of this machine's session.
    /// </summary>
    public static class StateMonitorFactory
    {
        /// <summary>
        /// One instance for the whole process, made when the class is first used; every call
        /// returns that same object.
        /// </summary>
        private static readonly StateMonitor Instance = new StateMonitor();

        public static StateMonitor GetInstance()
        {
            return Instance;
        }
    }

    /// <summary>
    /// What is known of this machine's session.
    /// </summary>
    public class StateMonitor
    {
        /// <summary>
        /// The names of the session's users: the current user's.
        /// </summary>
        public IReadOnlyList<string> UserNames { get; } = new[] { Environment.UserName };
    }
}
