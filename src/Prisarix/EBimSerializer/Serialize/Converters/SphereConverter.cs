/*
 * Converts spheres, each a radius, a centre and a color, both ways between the model EBimSphere
 * and SerializableSphere.
 */
using Prisarix.EBimSerializer.Serialize.Extensions;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    [GraphicConverter(typeof(EBimSphere), typeof(SerializableSphere))]
    public sealed class SphereConverter : IGraphicConverter<EBimSphere, SerializableSphere>
    {
        public EBimSphere ConvertTo(SerializableSphere source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            return new EBimSphere(Distance.FromM(source.RadiusInMeters), source.Center.ToPosition(), source.Color);
        }

        public SerializableSphere ConvertFrom(EBimSphere source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            // The radius is written in metres, and ConvertTo reads it back through Distance.FromM,
            // so the unit stays the same across a round trip.
            return new SerializableSphere(source.Radius.GetValueInM() !.Value, source.Center.ToPoint(), source.Color);
        }
    }
}
