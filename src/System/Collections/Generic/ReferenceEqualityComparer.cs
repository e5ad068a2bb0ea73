using System.Runtime.CompilerServices;

namespace System.Collections.Generic
{
    /// <summary>
    /// Compares objects by reference identity, ignoring any Equals or GetHashCode override (the
    /// comparer of newer .NET versions, which net48 lacks).
    /// </summary>
    public sealed class ReferenceEqualityComparer : IEqualityComparer<object?>, IEqualityComparer
    {
        private ReferenceEqualityComparer()
        {
        }

        /// <summary>
        /// The single instance.
        /// </summary>
        public static ReferenceEqualityComparer Instance { get; } = new ReferenceEqualityComparer();

        /// <summary>
        /// True only when both arguments are the same instance (or both null).
        /// </summary>
        public new bool Equals(object? x, object? y) => ReferenceEquals(x, y);

        /// <summary>
        /// The identity hash code of <paramref name="obj"/>, whatever its GetHashCode does; 0 for null.
        /// </summary>
        public int GetHashCode(object? obj) => RuntimeHelpers.GetHashCode(obj!);
    }
}
