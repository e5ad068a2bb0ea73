/*
 * Orders shells by their Label using culture-sensitive string.Compare; identical references
 * compare equal, and a null argument sorts before any non-null shell.
 */
using System.Collections.Generic;

namespace Prisarix.Electrica
{
    public class ShellTextComparer<T> : IComparer<T> where T : IShell
    {
        public int Compare(T x, T y)
        {
            if (ReferenceEquals(x, y))
                return 0;

            if (ReferenceEquals(y, null))
                return 1;

            if (ReferenceEquals(x, null))
                return -1;

            Guard.ThrowIf.Variable.IsNull(x, nameof(x));
            Guard.ThrowIf.Variable.IsNull(y, nameof(y));

            return string.Compare(x.Label, y.Label);
        }
    }
}
