using System.Collections.Generic;

namespace Prisarix.Acad.Net
{
    /// <summary>
    /// Compares global ids by paper and handle, without boxing them as the default comparer of a
    /// struct may.
    /// </summary>
    public sealed class GlobalIdEqualityComparer : IEqualityComparer<GlobalId>
    {
        public static GlobalIdEqualityComparer Default { get; } = new GlobalIdEqualityComparer();

        private GlobalIdEqualityComparer()
        {
        }

        public bool Equals(GlobalId x, GlobalId y) => x.Equals(y);

        public int GetHashCode(GlobalId obj) => obj.GetHashCode();
    }
}
