/*
 * Checks whether a file exists at the given path; a null path is rejected by the guard before the
 * file system is asked.
 */
using System.IO;
using Prisarix.Utils;

namespace Prisarix.Platform.Application
{
    [Component]
    public sealed class FileService : IFileService
    {
        public bool Exists(string path)
        {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            return File.Exists(path);
        }
    }
}
