/*
 * Holds a box as plain numbers for serialization: length, width and height in metres, a center
 * point, rotation angles in degrees and a color. Only the angles and the color are checked for
 * null.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics
{
    public sealed class SerializableBox : ISerializableGraphic
    {
        public double LengthInMeters { get; }
        public double WidthInMeters { get; }
        public double HeightInMeters { get; }
        public Point3D Center { get; }
        public SerializableRotationAngles Angles { get; }
        public Color Color { get; }

        public SerializableBox (double lengthInMeters, double widthInMeters, double heightInMeters, Point3D center, SerializableRotationAngles angles, Color color)
        {
            Guard.ThrowIf.Argument.IsNull (angles, nameof (angles));
            Guard.ThrowIf.Argument.IsNull (color, nameof (color));
            // The sizes are stored as given, with no sign or range check, so zero or negative
            // values pass through.
            LengthInMeters = lengthInMeters;
            WidthInMeters = widthInMeters;
            HeightInMeters = heightInMeters;
            Center = center;
            Angles = angles;
            Color = color;
        }
    }
}
