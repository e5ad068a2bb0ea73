using System;
using System.Collections.Immutable;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>
/// The kind of a port: the connection type of the catalog that types it. Two kinds are equal when they name the same
/// connection type, so ports and signals of one type fall into one kind.
/// </summary>
public sealed class PortKind : IEquatable<PortKind>
{
    private readonly int _typeId;

    private PortKind(int typeId, string title, string designation, DbOpsLink? type = null)
    {
        _typeId = typeId;
        Title = title;
        Designation = designation;
        Type = type;
    }

    /// <summary>The connection type of the catalog that types the ports of the kind; null when the kind has none.</summary>
    public DbOpsLink? Type { get; }

    /// <summary>The title of the connection type: the cable or the signal.</summary>
    public string Title { get; }

    /// <summary>The designation the ports of the kind are numbered under.</summary>
    public string Designation { get; }

    /// <summary>The text of the signal type shown at a signal of the kind.</summary>
    public string SignalTypeText => Title;

    /// <summary>The types of the signals a port of the kind takes: the signal type of its connection type.</summary>
    public ImmutableArray<string> SignalTypes =>
        SignalTypeText.Length == 0 ? ImmutableArray<string>.Empty : ImmutableArray.Create(SignalTypeText);

    /// <summary>The kind of the ports that the connection type <paramref name="type"/> provides.</summary>
    public static PortKind Of(DbOpsLink type)
    {
        Guard.ThrowIf.Argument.IsNull(type);
        var title = type.DbName ?? string.Empty;
        var designation = type.DbTitle;
        return new PortKind(type.DbId, title, string.IsNullOrWhiteSpace(designation) ? title : designation, type);
    }

    /// <summary>
    /// The kind of the port that a field device's connection of the type <paramref name="type"/> asks for on a
    /// controller. A connection type of the catalog types both ends of the connection, so the port asked for is of the
    /// same kind.
    /// </summary>
    public static PortKind NeededBy(DbOpsLink type) => Of(type);

    /// <inheritdoc />
    public bool Equals(PortKind? other) =>
        other is not null && _typeId == other._typeId && string.Equals(Title, other.Title, StringComparison.Ordinal);

    /// <inheritdoc />
    public override bool Equals(object? obj) => Equals(obj as PortKind);

    /// <inheritdoc />
    public override int GetHashCode() => HashCode.Combine(_typeId, Title);

    /// <inheritdoc />
    public override string ToString() => Title;

    /// <summary>Whether two kinds are equal.</summary>
    public static bool operator ==(PortKind? left, PortKind? right) => left is null ? right is null : left.Equals(right);

    /// <summary>Whether two kinds differ.</summary>
    public static bool operator !=(PortKind? left, PortKind? right) => !(left == right);
}
