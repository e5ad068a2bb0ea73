using System;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// The kind of a sewer pipe, as a catalogue pipe names it. Two kinds are equal when their names are,
    /// so kinds read from different pipe records compare alike.
    /// </summary>
    public sealed class SewerPipeKind : IEquatable<SewerPipeKind>
    {
        public SewerPipeKind(string name)
        {
            Name = name ?? string.Empty;
        }

        /// <summary>
        /// The kind's name; empty for a pipe whose kind is not set.
        /// </summary>
        public string Name { get; }

        public bool Equals(SewerPipeKind other) => other is not null && string.Equals(Name, other.Name, StringComparison.Ordinal);

        public override bool Equals(object obj) => Equals(obj as SewerPipeKind);

        public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Name);

        public static bool operator ==(SewerPipeKind left, SewerPipeKind right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(SewerPipeKind left, SewerPipeKind right) => !(left == right);

        public override string ToString() => Name;
    }
}
