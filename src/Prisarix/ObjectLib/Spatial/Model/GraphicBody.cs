/*
 * A place body backed by a resolved graphic view, with an optional list of inter-level pieces. Its
 * canon joins the source, the entity count, the view's bounding box corners, a hash of per-entity
 * fingerprints and the anchor. Each fingerprint, built by Part, holds an entity's colour, its
 * by-layer flag and its bounding box. Pieces take no part in the canon.
 */
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
///     Resolved graphic body.
/// </summary>
/// <param name="Source">Source measure.</param>
/// <param name="Graphic">Finite graphic view.</param>
/// <param name="Anchor">Vertical anchor.</param>
public sealed record GraphicBody(string Source, IGraphicView Graphic, BodyAnchor Anchor) : PlaceBody(Anchor)
{
    /// <summary>
    ///     Inter-level pieces.
    /// </summary>
    public ImmutableArray<BodyPiece> Pieces { get; init; } = ImmutableArray<BodyPiece>.Empty;

    /// <inheritdoc />
    public override string Canon
    {
        get
        {
            var minimum = Graphic.BoundBox.Min;
            var maximum = Graphic.BoundBox.Max;
            // Fingerprints are joined with ';' in entity enumeration order before hashing, so the
            // same entities in another order give a different hashed string.
            return string.Join('|', "graphic", Source, Graphic.Entities.Count, Canonical.Number(minimum.X),
                Canonical.Number(minimum.Y), Canonical.Number(minimum.Z), Canonical.Number(maximum.X),
                Canonical.Number(maximum.Y), Canonical.Number(maximum.Z),
                Canonical.Hash(string.Join(';', Graphic.Entities.Select(Part))), Anchor);
        }
    }

    /// <inheritdoc />
    public override T Accept<T>(IPlaceBodyVisitor<T> visitor)
    {
        ThrowIf.Argument.IsNull(visitor);
        return visitor.Graphic(this);
    }

    private static string Part(IShellEntity entity)
    {
        var minimum = entity.BoundBox.Min;
        var maximum = entity.BoundBox.Max;
        // The colour value is formatted with the invariant culture so the fingerprint does not
        // shift with the current culture; the by-layer flag prints as True or False.
        return string.Join(',', entity.Color.Rgba.ToString(CultureInfo.InvariantCulture), entity.Color.IsByLayer,
            Canonical.Number(minimum.X), Canonical.Number(minimum.Y), Canonical.Number(minimum.Z),
            Canonical.Number(maximum.X), Canonical.Number(maximum.Y), Canonical.Number(maximum.Z));
    }
}
