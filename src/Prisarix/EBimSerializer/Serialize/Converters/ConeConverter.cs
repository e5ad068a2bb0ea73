/*
 * Converts cones both ways between the model EBimCone and SerializableCone. Lengths travel as
 * metre values, and the centre point and rotation angles pass through extension methods.
 */
using Prisarix.EBimSerializer.Serialize.Extensions;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    [GraphicConverter(typeof(EBimCone), typeof(SerializableCone))]
    public sealed class ConeConverter : IGraphicConverter<EBimCone, SerializableCone>
    {
        public EBimCone ConvertTo(SerializableCone source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            // The argument order is bottom radius, top radius, height, centre, angles, color.
            // ConvertFrom passes the same order, so swapping the two radii on either side would
            // flip the cone without any error.
            return new EBimCone(Distance.FromM(source.BottomRadiusInMeters), Distance.FromM(source.TopRadiusInMeters),
                Distance.FromM(source.HeightInMeters), source.Center.ToPosition(), source.Angles.ToRotationAngles(),
                source.Color);
        }

        public SerializableCone ConvertFrom(EBimCone source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            return new SerializableCone(source.BottomRadius.GetValueInM() !.Value, source.TopRadius.GetValueInM() !.Value,
                source.Height.GetValueInM() !.Value, source.Center.ToPoint(), source.RotationAngles.ToSerializableAngles(), source.Color);
        }
    }
}
