using System;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// A thing that occupies floor space.
/// </summary>
/// <param name="Anchor">
/// How the body relates to the placement's plan rectangle.
/// </param>
public abstract record PlaceBody(BodyAnchor Anchor) : IEquatable<PlaceBody>
{
    /// <summary>Deterministic identity of this body, type and params in, for the change-detection hash.</summary>
    public abstract string Canon { get; }

    /// <summary>Double dispatch. Exhaustive, so a new body type cannot be forgotten.</summary>
    public abstract T Accept<T>(IPlaceBodyVisitor<T> visitor);
}
