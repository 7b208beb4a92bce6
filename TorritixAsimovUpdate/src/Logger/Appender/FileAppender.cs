using System;
using System.IO;
using System.Threading;

namespace Torritix.Asimov.Logger.Appender
{
    /// <summary>
    /// Writes logging events to a file, a line each.
    /// </summary>
    public class FileAppender : LogAppender
    {
        /// <summary>
        /// Used as given for every write and for the reset in ActivateOptions.
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// False to start the file afresh when the appender is configured.
        /// </summary>
        public bool AppendToFile { get; set; } = true;

        public InterProcessLock LockingModel { get; set; } = new InterProcessLock();

        /// <summary>
        /// Starts the file afresh unless AppendToFile is set.
        /// </summary>
        public void ActivateOptions()
        {
            // Create empties an existing file; with AppendToFile kept, lines from earlier runs
            // stay.
            if (!AppendToFile)
            {
                LockingModel.Write(File, string.Empty, FileMode.Create);
            }
        }

        protected override void Append(string text)
        {
            // The newline is added here, so each event ends on its own line.
            LockingModel.Write(File, text + Environment.NewLine, FileMode.Append);
        }

        /// <summary>
        /// Opens the file for each write and holds it alone meanwhile, so that several processes can share it.
        /// </summary>
        public class InterProcessLock
        {
            public void Write(string file, string text, FileMode mode)
            {
                // Up to 50 tries with 20 ms between them: about 980 ms of waiting before the last
                // IOException reaches the caller.
                for (int attempt = 1; ; attempt++)
                {
                    try
                    {
                        // FileShare.None makes writers in other processes fail with IOException
                        // while this one holds the file, and that failure is what the loop
                        // retries.
                        using (var writer = new StreamWriter(new FileStream(file, mode, FileAccess.Write, FileShare.None)))
                        {
                            writer.Write(text);
                            return;
                        }
                    }
                    catch (IOException) when (attempt < 50)
                    {
                        Thread.Sleep(20);
                    }
                }
            }
        }
    }
}
