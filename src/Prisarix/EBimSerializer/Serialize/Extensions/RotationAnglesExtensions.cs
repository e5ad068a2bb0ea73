/*
 * Converts rotation angles between the value type RotationAngles and SerializableRotationAngles,
 * which holds each axis angle as a plain number of degrees.
 */
using Prisarix.EBimSerializer.Serialize.SerializableObjects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.EBimSerializer.Serialize.Extensions
{
    public static class RotationAnglesExtensions
    {
        public static SerializableRotationAngles ToSerializableAngles (this RotationAngles angles)
        {
            Guard.ThrowIf.Argument.IsNull (angles, nameof (angles));
            // Angles are written in degrees, so a quarter turn about an axis is stored as 90.
            return new SerializableRotationAngles (angles.XAxisRotationAngle.GetValueInDegrees ().Value, angles.YAxisRotationAngle.GetValueInDegrees ().Value, angles.ZAxisRotationAngle.GetValueInDegrees ().Value);
        }

        public static RotationAngles ToRotationAngles (this SerializableRotationAngles serializableAngles)
        {
            Guard.ThrowIf.Argument.IsNull (serializableAngles, nameof (serializableAngles));
            // Each stored degree value is turned back into an Angle with Angle.FromDegrees and
            // given to the constructor Z first, then Y, then X.
            return new RotationAngles (Angle.FromDegrees (serializableAngles.ZAxisRotationAngleInDegrees), Angle.FromDegrees (serializableAngles.YAxisRotationAngleInDegrees), Angle.FromDegrees (serializableAngles.XAxisRotationAngleInDegrees));
        }
    }
}
