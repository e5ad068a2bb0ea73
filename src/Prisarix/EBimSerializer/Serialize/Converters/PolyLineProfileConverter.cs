/*
 * Converts polyline profiles, a sequence of points plus a color, both ways between the model and
 * serializable forms. SectionTraceGraphicConverter finds it through its ProfileConverter
 * attribute.
 */
using System.Linq;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles;
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    [ProfileConverter(typeof(EBimPolyLineProfile), typeof(SerializablePolyLineProfile))]
    public sealed class PolyLineProfileConverter : IProfileConverter<EBimPolyLineProfile, SerializablePolyLineProfile>
    {
        public EBimPolyLineProfile ConvertTo(SerializablePolyLineProfile source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            // Select keeps the point order, and that order defines the polyline. The mapping
            // itself turns an empty point list into an empty read-only list.
            return new EBimPolyLineProfile(source.PolyLine.Select(point => point.ToPosition()).ToList().AsReadOnly(), source.Color);
        }

        public SerializablePolyLineProfile ConvertFrom(EBimPolyLineProfile source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            return new SerializablePolyLineProfile(source.PolyLine.Select(point => point.ToPoint()).ToList().AsReadOnly(), source.Color);
        }
    }
}
