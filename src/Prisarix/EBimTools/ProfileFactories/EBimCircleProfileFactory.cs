/*
 * Builds a circle profile from a circle section: the center comes from the section's shifts and
 * the radius from its Radius, both read as millimetres, and the caller's colour is kept.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.Guard;
using Prisarix.Utils;

namespace Prisarix.EBimTools.ProfileFactories
{
    /// <inheritdoc />
    [Component]
    public sealed class EBimCircleProfileFactory : IEBimProfileFactory<CircleSectionItem, EBimCircleProfile>
    {
        #region IEBimProfileFactory Members

        public EBimCircleProfile Create(CircleSectionItem circleSectionItem, Angle angle, Color color)
        {
            ThrowIf.Argument.IsNull(circleSectionItem, nameof(circleSectionItem));
            ThrowIf.Argument.IsNull(angle, nameof(angle));
            ThrowIf.Argument.IsNull(color, nameof(color));

            // ShiftY becomes the center's X and ShiftX its Y, which matches the box profile
            // factory, so both section kinds place their centers the same way.
            var center = new Position2D(Coordinate.FromMm(circleSectionItem.ShiftY), Coordinate.FromMm(circleSectionItem.ShiftX));

            return new EBimCircleProfile(center, Distance.FromMm(circleSectionItem.Radius), color);
        }

        #endregion
    }
}
