/*
 * Abstract base for graphics. It holds the null-guarded rotation and seeds every derived checksum
 * with the rotation checksum. EBimBox, EBimCone and EBimCustomGraphic implement Move and Transform
 * by returning a new instance.
 */
using System;
using Prisarix.Common.Guard;
using Prisarix.Geometry.Objects;
using Prisarix.Utils.Point3d;

namespace Prisarix.EBimSerializer.Serialize.Shapes
{
    [Serializable]
    public abstract class EBimGraphic : IEBimGraphic, IChecksumProvider
    {
        public RotationAngles RotationAngles { get; }

        public abstract IEBimGraphic Move(Vector3D direction);

        public abstract IEBimGraphic Transform(Matrix3d transformMatrix);

        protected EBimGraphic(RotationAngles rotationAngles)
        {
            Guard.ThrowIf.Argument.IsNull(rotationAngles, nameof(rotationAngles));
            RotationAngles = rotationAngles;
        }

        public virtual int GetChecksum()
        {
            return RotationAngles.GetChecksum();
        }
    }
}
