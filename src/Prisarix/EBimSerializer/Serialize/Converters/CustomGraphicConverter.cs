/*
 * Converts custom graphics, made of shell entities placed at a centre with rotation angles,
 * between the model and serializable forms. Unlike the other graphic converters here, no color is
 * carried.
 */
using System.Linq;
using Prisarix.EBimSerializer.Serialize.Extensions;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    [GraphicConverter(typeof(EBimCustomGraphic), typeof(SerializableCustomGraphic))]
    public sealed class CustomGraphicConverter : IGraphicConverter<EBimCustomGraphic, SerializableCustomGraphic>
    {
        public EBimCustomGraphic ConvertTo(SerializableCustomGraphic source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            // Each shell entity is converted in order and the results are copied into a new list,
            // which is wrapped read-only before it is handed to the model graphic.
            return new EBimCustomGraphic(source.ShellEntities.Select(shellEntity => shellEntity.ToShellEntity()).ToList().AsReadOnly(), source.Center.ToPosition(), source.Angles.ToRotationAngles());
        }

        public SerializableCustomGraphic ConvertFrom(EBimCustomGraphic source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            return new SerializableCustomGraphic(source.ShellEntities.Select(shellEntity => shellEntity.ToSerializableShellEntity()).ToList(), source.Center.ToPoint(), source.RotationAngles.ToSerializableAngles());
        }
    }
}
