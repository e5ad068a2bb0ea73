/*
 * Builds Revit arcs from platform values and wraps them as IArc. One overload takes a plane, a
 * radius and angles; the other takes three positions.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.ValueObjects.Common;

// ReSharper disable CheckNamespace
namespace Prisarix.RPlatform.Realization.Geometry
{
    public sealed class ArcFactory : IArcFactory
    {
        public IArc Create(IPlane plane, Distance radius, Angle startAngle, Angle endAngle)
        {
            Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));
            Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));
            Guard.ThrowIf.Argument.IsNull(startAngle, nameof(startAngle));
            Guard.ThrowIf.Argument.IsNull(endAngle, nameof(endAngle));
            // Revit takes lengths in feet and angles in radians, so the value objects are
            // converted first; the plane must be this layer's Plane type.
            var created = Autodesk.Revit.DB.Arc.Create(((Plane) plane).RevitPlane, radius.GetValueInFt().Value, startAngle.GetValueInRadians().Value, endAngle.GetValueInRadians().Value);
            return new Arc(created);
        }

        public IArc Create(Position3D startPosition, Position3D endPosition, Position3D arcPosition)
        {
            Guard.ThrowIf.Argument.IsNull(startPosition, nameof(startPosition));
            Guard.ThrowIf.Argument.IsNull(endPosition, nameof(endPosition));
            Guard.ThrowIf.Argument.IsNull(arcPosition, nameof(arcPosition));
            // The arc runs from the start position to the end position and passes through
            // arcPosition.
            var created = Autodesk.Revit.DB.Arc.Create(startPosition.ToXyz(), endPosition.ToXyz(), arcPosition.ToXyz());
            return new Arc(created);
        }
    }
}
