/*
 * Converts lines, held as two endpoints with rotation angles and a color, both ways between the
 * model EBimLine and SerializableLine.
 */
using Prisarix.EBimSerializer.Serialize.Extensions;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    [GraphicConverter(typeof(EBimLine), typeof(SerializableLine))]
    public sealed class LineConverter : IGraphicConverter<EBimLine, SerializableLine>
    {
        public EBimLine ConvertTo(SerializableLine source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            // Endpoint order is kept in both directions: FirstPoint maps to the first constructor
            // argument and SecondPoint to the second, so the line's direction survives a round
            // trip.
            return new EBimLine(source.FirstPoint.ToPosition(), source.SecondPoint.ToPosition(), source.Angles.ToRotationAngles(),
                source.Color);
        }

        public SerializableLine ConvertFrom(EBimLine source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            return new SerializableLine(source.FirstPoint.ToPoint(), source.SecondPoint.ToPoint(), source.RotationAngles.ToSerializableAngles(), source.Color);
        }
    }
}
