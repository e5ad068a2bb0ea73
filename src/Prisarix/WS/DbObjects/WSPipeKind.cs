using System;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// The kind of a water-supply pipe (the service it is laid for), as a catalogue pipe names it. Two kinds are equal when their names are,
    /// so kinds read from different pipe records compare alike.
    /// </summary>
    public sealed class WSPipeKind : IEquatable<WSPipeKind>
    {
        public WSPipeKind(string name)
        {
            Name = name ?? string.Empty;
        }

        /// <summary>
        /// The kind's name; empty for a pipe whose kind is not set.
        /// </summary>
        public string Name { get; }

        public bool Equals(WSPipeKind other) => other is not null && string.Equals(Name, other.Name, StringComparison.Ordinal);

        public override bool Equals(object obj) => Equals(obj as WSPipeKind);

        public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Name);

        public static bool operator ==(WSPipeKind left, WSPipeKind right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(WSPipeKind left, WSPipeKind right) => !(left == right);

        public override string ToString() => Name;
    }
}
