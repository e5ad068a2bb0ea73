/*
 * Holds a line by two points, plus rotation angles and a color. The points are stored unchecked,
 * while the angles and the color must not be null.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics
{
    public sealed class SerializableLine : ISerializableGraphic
    {
        public Point3D FirstPoint { get; }
        public Point3D SecondPoint { get; }
        public SerializableRotationAngles Angles { get; }
        public Color Color { get; }

        public SerializableLine (Point3D firstPoint, Point3D secondPoint, SerializableRotationAngles angles, Color color)
        {
            Guard.ThrowIf.Argument.IsNull (angles, nameof (angles));
            Guard.ThrowIf.Argument.IsNull (color, nameof (color));
            FirstPoint = firstPoint;
            SecondPoint = secondPoint;
            Angles = angles;
            Color = color;
        }
    }
}
