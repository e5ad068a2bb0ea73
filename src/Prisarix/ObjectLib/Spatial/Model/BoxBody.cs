using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
///     Rectangular prism.
/// </summary>
/// <param name="Width">Width.</param>
/// <param name="Depth">Depth.</param>
/// <param name="Height">Height.</param>
/// <param name="Anchor">Vertical anchor.</param>
public sealed record BoxBody(double Width, double Depth, double Height, BodyAnchor Anchor) : PlaceBody(Anchor)
{
    /// <inheritdoc />
    public override string Canon =>
        $"box|{Canonical.Number(Width)}|{Canonical.Number(Depth)}|{Canonical.Number(Height)}|{Anchor}";

    /// <inheritdoc />
    public override T Accept<T>(IPlaceBodyVisitor<T> visitor)
    {
        // Canon fixes number formatting with Canonical.Number, so equal boxes give equal
        // fingerprints.
        ThrowIf.Argument.IsNull(visitor);
        return visitor.Box(this);
    }
}
