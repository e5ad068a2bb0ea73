/*
 * Holds a circle profile as a 2D center, a radius in metres and a color. Only the color is checked
 * for null, and the radius has no range check.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles
{
    public sealed class SerializableCircleProfile : ISerializableProfile
    {
        public Point2D Center { get; }
        public double RadiusInMeters { get; }
        public Color Color { get; }

        public SerializableCircleProfile (Point2D center, double radiusInMeters, Color color)
        {
            Guard.ThrowIf.Argument.IsNull (color, nameof (color));
            Center = center;
            RadiusInMeters = radiusInMeters;
            Color = color;
        }
    }
}
