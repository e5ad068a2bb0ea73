namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

using static Prisarix.Common.Guard.ThrowIf;

/// <summary>
/// A connection between two cabinets in the main space, along a wall.
/// </summary>
public readonly record struct CabinetLink(
    StructuralPart First,
    string FirstSlot,
    StructuralPart Second,
    string SecondSlot)
{
    /// <summary>
    /// Tells whether <paramref name="part"/> is one of the two ends.
    /// </summary>
    public bool Joins(StructuralPart part)
    {
        Argument.IsNull(part);

        // Ends match by reference, so an equal copy of a part is not an end.
        return ReferenceEquals(part, First) || ReferenceEquals(part, Second);
    }

    /// <summary>
    /// The link seen from <paramref name="part"/> as its peer.
    /// </summary>
    public PeerLink SeenFrom(StructuralPart part)
    {
        Argument.IsNull(part);

        // Any part that is not First is treated as Second, so call this only for a part that Joins
        // the link.
        return ReferenceEquals(part, First)
        ? new PeerLink(FirstSlot, Second.Title, SecondSlot)
        : new PeerLink(SecondSlot, First.Title, FirstSlot);
    }
}
