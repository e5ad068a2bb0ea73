/*
 * Holds a polyline profile as a list of 2D points and a color, both required. The point list is
 * turned into a List through ListConverter for serialization.
 */
using Prisarix.Geometry.Objects;
using System.Collections.Generic;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles
{
    public sealed class SerializablePolyLineProfile : ISerializableProfile
    {
        public List<Point2D> PolyLine { get; }
        public Color Color { get; }

        public SerializablePolyLineProfile (IReadOnlyList<Point2D> polyLine, Color color)
        {
            Guard.ThrowIf.Argument.IsNull (polyLine, nameof (polyLine));
            Guard.ThrowIf.Argument.IsNull (color, nameof (color));
            PolyLine = ListConverter.ConvertFrom (polyLine);
            Color = color;
        }
    }
}
