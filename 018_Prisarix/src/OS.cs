using System;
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
