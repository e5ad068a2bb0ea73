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
