/*
 * Converts boxes between the geometry type EBimBox and its serializable form SerializableBox.
 * Lengths are stored as plain metre values, and the center and angles are converted through the
 * extension methods in this namespace. Both methods reject a null source before reading any
 * member.
 */
using Prisarix.EBimSerializer.Serialize.Extensions;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    [GraphicConverter (typeof (EBimBox), typeof (SerializableBox))]
    public sealed class BoxConverter : IGraphicConverter<EBimBox, SerializableBox>
    {
        public EBimBox ConvertTo (SerializableBox source)
        {
            Guard.ThrowIf.Argument.IsNull (source, nameof (source));
            // Each double is read as metres. A stored LengthInMeters of 2.5 becomes
            // Distance.FromM(2.5), and ConvertFrom reads it back with GetValueInM, which gives 2.5
            // again.
            return new EBimBox (Distance.FromM (source.LengthInMeters), Distance.FromM (source.WidthInMeters), Distance.FromM (source.HeightInMeters), source.Center.ToPosition (), source.Angles.ToRotationAngles (), source.Color);
        }

        public SerializableBox ConvertFrom (EBimBox source)
        {
            Guard.ThrowIf.Argument.IsNull (source, nameof (source));
            return new SerializableBox (source.Length.GetValueInM ().Value, source.Width.GetValueInM ().Value, source.Height.GetValueInM ().Value, source.Center.ToPoint (), source.RotationAngles.ToSerializableAngles (), source.Color);
        }
    }
}
