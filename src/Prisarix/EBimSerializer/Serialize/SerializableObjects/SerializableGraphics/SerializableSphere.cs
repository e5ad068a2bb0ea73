/*
 * Holds a sphere as a radius in metres, a center point and a color. Only the color is checked for
 * null, and the radius is stored without a range check.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics
{
    public sealed class SerializableSphere : ISerializableGraphic
    {
        public double RadiusInMeters { get; }
        public Point3D Center { get; }
        public Color Color { get; }

        public SerializableSphere (double radiusInMeters, Point3D center, Color color)
        {
            Guard.ThrowIf.Argument.IsNull (color, nameof (color));
            RadiusInMeters = radiusInMeters;
            Center = center;
            Color = color;
        }
    }
}
