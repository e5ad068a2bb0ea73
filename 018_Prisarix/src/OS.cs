using System;
using Prisarix.Studio.Core;
using Prisarix.Utils.OperationSystem;

namespace Prisarix
{
    public static class OS
    {
        /// <summary>
        /// Windows is assumed until SetOsType is called; PathCombiner is built from this initial
        /// value.
        /// </summary>
        public static OsType CurrentOS { get; private set; } = OsType.Windows;
        public static PathCombiner PathCombiner = new PathCombiner(CurrentOS);

        /// <summary>
        /// True while the current OS is Windows.
        /// </summary>
        public static bool IsWin => CurrentOS == OsType.Windows;

        /// <summary>
        /// The platform's folders with the data the program needs (installation, local settings).
        /// </summary>
        public static IDirectories Directories => CwPlatform.ResolveNotNull<IDirectories>();

        /// <summary>
        /// Joins a folder path with more parts by the current OS's separator, e.g.
        /// <c>Directories.ProgramInstallation.Combine(@"Report\Rtm\A3.dotx")</c>.
        /// </summary>
        public static string Combine(this string path, params string[] paths)
        {
            var parts = new string[paths.Length + 1];
            parts[0] = path;
            paths.CopyTo(parts, 1);
            return PathCombiner.Combine(parts);
        }

        public static void SetOsType(string osInfo)
        {
            // Any string not starting with "Win" in any case counts as Linux, including an empty
            // one.
            CurrentOS = osInfo.StartsWith("Win", StringComparison.OrdinalIgnoreCase) ? OsType.Windows : OsType.Linux;
            // The combiner is rebuilt so that it always matches CurrentOS.
            PathCombiner = new PathCombiner(CurrentOS);
        }
    }
}
