using Prisarix.Studio.Core;

namespace Prisarix.Studio
{
    /// <summary>
    /// The folders of the studio for code that has no <see cref="IDirectories"/> of its own: they
    /// are read from the one the platform holds.
    /// </summary>
    public static class Directories
    {
        /// <summary>
        /// The folder the program is installed in (its report templates, frames and settings lie
        /// under it).
        /// </summary>
        public static string ProgramInstallation => CwPlatform.ResolveNotNull<IDirectories>().ProgramInstallation;
    }
}
