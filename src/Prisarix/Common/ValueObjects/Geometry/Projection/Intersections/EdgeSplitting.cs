/*
 * Holds an edge together with the parameters that split it, as an immutable value that compares,
 * hashes, prints and deconstructs member by member.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

/// <summary>
/// Pairs an edge with the parameters at which it is split; equality covers both members.
/// </summary>
internal readonly struct EdgeSplitting(OriginalEdge Edge, SplittingParams Params) : IEquatable<EdgeSplitting>
{
    public OriginalEdge Edge { get; init; } = Edge;
    public SplittingParams Params { get; init; } = Params;

    /// <summary>
    /// Prints as EdgeSplitting { Edge = ..., Params = ... }, using each member's own ToString.
    /// </summary>
    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append(nameof(EdgeSplitting));
        builder.Append(" { ");
        // PrintMembers always returns true, so a space always comes before the closing brace.
        if (PrintMembers(builder)) builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }

    private bool PrintMembers(StringBuilder builder)
    {
        builder.Append("Edge = ");
        builder.Append(Edge.ToString());
        builder.Append(", Params = ");
        builder.Append(Params.ToString());
        return true;
    }

    /// <summary>
    /// Both operators defer to Equals(EdgeSplitting), so they agree with it and with GetHashCode.
    /// </summary>
    public static bool operator !=(EdgeSplitting left, EdgeSplitting right)
    {
        return !(left == right);
    }

    public static bool operator ==(EdgeSplitting left, EdgeSplitting right)
    {
        return left.Equals(right);
    }

    public override int GetHashCode()
    {
        // Hashes both members that Equals compares, so equal splittings hash alike.
        return EqualityComparer<OriginalEdge>.Default.GetHashCode(Edge) * -1521134295 + EqualityComparer<SplittingParams>.Default.GetHashCode(Params);
    }

    /// <summary>
    /// Null or any object that is not an EdgeSplitting compares unequal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is EdgeSplitting splitting && Equals(splitting);
    }

    /// <summary>
    /// The default comparers make member equality follow OriginalEdge's and SplittingParams' own
    /// equality.
    /// </summary>
    public bool Equals(EdgeSplitting other)
    {
        return EqualityComparer<OriginalEdge>.Default.Equals(Edge, other.Edge) && EqualityComparer<SplittingParams>.Default.Equals(Params, other.Params);
    }

    /// <summary>
    /// Lets callers write var (edge, ps) = splitting to take both members at once.
    /// </summary>
    public void Deconstruct(out OriginalEdge Edge, out SplittingParams Params)
    {
        Edge = this.Edge;
        Params = this.Params;
    }
}
