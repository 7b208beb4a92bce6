using System;

namespace Torritix.DCU.CLI
{
    /// <summary>
    /// Holds the user-facing messages the command line shows for network and service states. The
    /// first five are const, so their text is copied into any assembly that references them at
    /// compile time, and an edit reaches that assembly only after it is rebuilt. The static
    /// readonly messages are read at run time, so edits to them apply without rebuilding callers.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Message to show when the application cannot connect to the network.
        /// </summary>
        public const String MSG_APP_NW_ERROR = "A problem occurred attempting to connect to your network. Please check your network settings and try again.";

        /// <summary>
        /// Message to show when the service is busy.
        /// </summary>
        public const String MSG_SERVICE_BUSY_ERROR = "An operation is in progress.";

        /// <summary>
        /// Message to show when the service is in self update state.
        /// </summary>
        public const String MSG_SERVICE_IN_SELFUPDATE_STATE = "The program is currently performing a self update.";

        /// <summary>
        /// Message to show when the service will continue with the installation of applied updates.
        /// </summary>
        public const String MSG_SERVICE_APPLYING_UPDATES = "Continuing with the installation of update(s).";

        /// <summary>
        /// Message to show when the service is in reboot state.
        /// </summary>
        public const String MSG_SERVICE_IN_REBOOTREQUIRED_STATE = "A previous operation requires a system reboot to complete. You may execute this command after the system has restarted.";

        /// <summary>
        /// Message to show when the service is stopped.
        /// </summary>
        public static readonly String MSG_SERVICE_STOPPED_ERROR = "The Torritix Client Management Service stopped.";

        /// <summary>
        /// Message to show when the service is restarting.
        /// </summary>
        public static readonly String MSG_SERVICE_RESTARTING = "The Torritix Client Management Service must restart before any more operations may proceed.";

        /// <summary>
        /// Message to show when the service is being started by the client.
        /// </summary>
        public static readonly String MSG_SERVICE_STARTING = "The Torritix Client Management Service is starting.";
    }
}
