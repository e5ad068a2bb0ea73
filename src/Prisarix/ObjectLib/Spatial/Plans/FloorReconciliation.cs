using System;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Plans;

/// <summary>A slab object as its contour alone — the part of it this needs.</summary>
public readonly record struct FloorObject<TId>(TId Id, ImmutableArray<PlanPoint> Vertices);

/// <summary>Reconciling a building's outline against the slab objects meant for it.</summary>
/// <remarks><para>
/// The pair — one surface and the objects bearing its name — is a two-surface
/// invariant: at most one object per level, equal to the outline up to plan
/// precision.
/// </para></remarks>
public static class FloorReconciliation
{
    /// <summary>The largest plan-unit disagreement still counted as one contour.</summary>
    private const double Tolerance = 1e-3;

    /// <summary>Reducing <paramref name="actual"/> to the state <paramref name="outline"/> demands.</summary>
    /// <remarks><para>
    /// Of several contours sharing the outline's vertex ring, the first is
    /// kept as it is and the rest are erased. With no match the first contour
    /// is reshaped and the others erased. An empty outline asks for all
    /// contours to be erased; with no contours and a non-empty outline one is
    /// created. Empty when the state already holds.
    /// </para></remarks>
    public static FloorActions<TId> Of<TId>(
        ImmutableArray<PlanPoint> outline,
        ImmutableArray<FloorObject<TId>> actual)
    {
        // With an empty outline every contour is erased and nothing is created. With no contours
        // only Create is set. When both are empty the result is empty.
        if (outline.IsEmpty || actual.IsEmpty)
        {
            return new FloorActions<TId>(
                actual.Select(contour => contour.Id).ToImmutableArray(),
                ImmutableArray<TId>.Empty,
                !outline.IsEmpty);
        }

        int match = -1;
        // The loop stops at the first match, so a later contour that also matches is erased.
        for (int i = 0; i < actual.Length && match < 0; i++)
        {
            if (SameVertices(outline, actual[i].Vertices))
            {
                match = i;
            }
        }

        // With no match, index 0 is kept. It becomes the one contour to reshape, and all others
        // are erased.
        int keep = Math.Max(match, 0);
        ImmutableArray<TId>.Builder erase = ImmutableArray.CreateBuilder<TId>();
        for (int i = 0; i < actual.Length; i++)
        {
            if (i != keep)
            {
                erase.Add(actual[i].Id);
            }
        }

        return new FloorActions<TId>(
            erase.ToImmutable(),
            match < 0 ? ImmutableArray.Create(actual[keep].Id) : ImmutableArray<TId>.Empty,
            false);
    }

    /// <summary>Whether the two rings trace the same polygon, up to vertex-set equality.</summary>
    /// <remarks><para>
    /// Endpoints and direction are both free: equal point sets mean the same
    /// polygon.
    /// </para></remarks>
    private static bool SameVertices(ImmutableArray<PlanPoint> outline, ImmutableArray<PlanPoint> vertices)
    {
        // The check runs both ways, so an extra vertex on either side fails. Repeated vertices and
        // vertex order are not compared.
        return outline.All(
                corner => vertices.Any(vertex => IsNear(corner, vertex)))
            && vertices.All(
                vertex => outline.Any(corner => IsNear(corner, vertex)));
    }

    private static bool IsNear(PlanPoint a, PlanPoint b)
    {
        // Each axis is checked on its own and inclusively. (0, 0) and (0.001, 0.001) count as the
        // same point.
        return Math.Abs(a.X - b.X) <= Tolerance && Math.Abs(a.Y - b.Y) <= Tolerance;
    }
}
