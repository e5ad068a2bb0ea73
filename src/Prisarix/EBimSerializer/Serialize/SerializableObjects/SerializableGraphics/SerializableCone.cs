/*
 * Holds a cone described by a bottom radius, a top radius and a height, all in metres, together
 * with a center, rotation angles and a color. Only the angles and the color are checked for null.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics
{
    public sealed class SerializableCone : ISerializableGraphic
    {
        public double BottomRadiusInMeters { get; }
        public double TopRadiusInMeters { get; }
        public double HeightInMeters { get; }
        public Point3D Center { get; }
        public SerializableRotationAngles Angles { get; }
        public Color Color { get; }

        public SerializableCone (double bottomRadiusInMeters, double topRadiusInMeters, double heightInMeters, Point3D center, SerializableRotationAngles angles, Color color)
        {
            Guard.ThrowIf.Argument.IsNull (angles, nameof (angles));
            Guard.ThrowIf.Argument.IsNull (color, nameof (color));
            // The radii and height are stored as given, with no range check, so equal radii or a
            // zero radius are kept as they are.
            BottomRadiusInMeters = bottomRadiusInMeters;
            TopRadiusInMeters = topRadiusInMeters;
            HeightInMeters = heightInMeters;
            Center = center;
            Angles = angles;
            Color = color;
        }
    }
}
