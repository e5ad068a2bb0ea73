/*
 * Converts circle profiles both ways between the model form and the serializable form. The
 * ProfileConverter attribute lets SectionTraceGraphicConverter find and create it by reflection.
 */
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    [ProfileConverter(typeof(EBimCircleProfile), typeof(SerializableCircleProfile))]
    public sealed class CircleProfileConverter : IProfileConverter<EBimCircleProfile, SerializableCircleProfile>
    {
        public EBimCircleProfile ConvertTo(SerializableCircleProfile source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            return new EBimCircleProfile(source.Center.ToPosition(), Distance.FromM(source.RadiusInMeters), source.Color);
        }

        public SerializableCircleProfile ConvertFrom(EBimCircleProfile source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            // The radius is written as a plain number in metres, which is the unit ConvertTo reads
            // back through Distance.FromM, so centre, radius and color survive a round trip.
            return new SerializableCircleProfile(source.Center.ToPoint(), source.Radius.GetValueInM() !.Value, source.Color);
        }
    }
}
