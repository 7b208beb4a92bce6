namespace Torritix.DCU.CLI
{
    /// <summary>
    /// Contract for a process the CLI can start with Run and poll through IsRunning.
    /// </summary>
    public interface IConsoleProcess
    {
        /// <summary>
        /// Gets a value indicating whether a process is running.
        /// </summary>
        /// <value><c>true</c> if running; otherwise, <c>false</c>.</value>
        bool IsRunning { get; }

        /// <summary>
        /// Executes the process.
        /// </summary>
        void Run();
    }
}
