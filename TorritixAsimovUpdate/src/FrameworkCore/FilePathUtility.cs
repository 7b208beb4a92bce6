using System;
using System.IO;

namespace Torritix.Asimov.FrameworkCore
{
    /// <summary>
    /// Checks the file paths that a user gives.
    /// </summary>
    public static class FilePathUtility
    {
        /// <summary>
        /// The first check that fails, in the order the method runs them; Valid only when all pass.
        /// </summary>
        public enum PathValidationResult
        {
            Valid,
            EmptyPath,
            InvalidPath,
            InvalidExtension,
            DirectoryNotFound
        }

        /// <summary>
        /// Checks that a path names a file with the given extension (case aside) in a folder that exists.
        /// </summary>
        /// <param name="path">The path to check.</param>
        /// <param name="fullPath">The full path of a path that could be read.</param>
        /// <param name="extension">The extension that the file must have, with its dot; null for any.</param>
        public static PathValidationResult ValidateFilePath(string path, out string fullPath, string extension = null)
        {
            // Set before any return, so an empty or unreadable path leaves it null.
            fullPath = null;
            if (string.IsNullOrWhiteSpace(path))
            {
                return PathValidationResult.EmptyPath;
            }
            // GetFullPath throws these for bad characters, unsupported forms or paths too long;
            // other exceptions pass to the caller.
            try
            {
                fullPath = Path.GetFullPath(path);
            }
            catch (Exception exception) when (exception is ArgumentException || exception is NotSupportedException || exception is PathTooLongException)
            {
                return PathValidationResult.InvalidPath;
            }
            // Only the last extension counts: for 'a.tar.gz' it is '.gz'. A null extension skips
            // this check.
            if (extension != null && !Path.GetExtension(fullPath).Equals(extension, StringComparison.OrdinalIgnoreCase))
            {
                return PathValidationResult.InvalidExtension;
            }
            // Only the folder must exist, not the file. For a root such as 'C:\' the folder name
            // is null, giving DirectoryNotFound.
            return Directory.Exists(Path.GetDirectoryName(fullPath)) ? PathValidationResult.Valid : PathValidationResult.DirectoryNotFound;
        }
    }
}
