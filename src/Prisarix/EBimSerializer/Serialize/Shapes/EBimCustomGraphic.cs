/*
 * Free-form graphic made of ShellEntity meshes, each with its own colour, placed at a centre with
 * a rotation. Move and Transform return new graphics that share the same ShellEntities list and
 * change only Center, so mesh vertices are never rewritten. The hash and the checksum both fold
 * the shells with multiplier 31. The hash starts from the centre's hash, while the checksum starts
 * from the rotation checksum and the centre in millimetres.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.EBimSerializer.Serialize.Extensions;
using Prisarix.Geometry.Objects;
using Prisarix.Utils.Point3d;

namespace Prisarix.EBimSerializer.Serialize.Shapes
{
    [Serializable]
    public sealed class EBimCustomGraphic : EBimGraphic, IEquatable<EBimCustomGraphic>
    {
        public EBimCustomGraphic(IReadOnlyList<ShellEntity> shellEntities, Position3D center, RotationAngles rotationAngles) : base(rotationAngles)
        {
            Guard.ThrowIf.Argument.IsNull(shellEntities, nameof(shellEntities));
            Guard.ThrowIf.Argument.IsNull(center, nameof(center));
            
            ShellEntities = shellEntities;
            Center = center;
        }

        public IReadOnlyList<ShellEntity> ShellEntities { get; }

        public Position3D Center { get; }

        public override IEBimGraphic Move(Vector3D direction)
        {
            // The same ShellEntities list instance is passed on, so the original and the moved
            // graphic share their shells.
            return new EBimCustomGraphic(ShellEntities, Center + direction.ToPosition(), RotationAngles);
        }

        public override IEBimGraphic Transform(Matrix3d transformMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(transformMatrix, nameof(transformMatrix));
            return new EBimCustomGraphic(
                ShellEntities,
                (Center.ToPoint3d() * transformMatrix).ToPosition(),
                RotationAngles);
        }

        public bool Equals(EBimCustomGraphic other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Shell order counts: the same shells in a different order make two graphics unequal.
            return ShellEntities.SequenceEqual(other.ShellEntities) 
                && Equals(Center, other.Center)
                && Equals(RotationAngles, other.RotationAngles);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is EBimCustomGraphic eBimCustomGraphic 
                && Equals(eBimCustomGraphic);
        }

        public override int GetHashCode()
        {
            // Rotation is folded in last, with 397, after the shells. An empty shell list gives
            // Center's hash times 397 XOR the rotation hash.
            var centerHash = Center.GetHashCode();
            var shellEntityHash = ShellEntities
                .Aggregate(centerHash, (current, shellEntity) => (current * 31) ^ shellEntity.GetHashCode());
            return (shellEntityHash * 397) ^ RotationAngles.GetHashCode();
        }

        public override int GetChecksum()
        {
            var hashCode = base.GetChecksum();
            hashCode = (hashCode * 397) ^ Center.X.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Center.Y.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Center.Z.GetValueInMm().Value.GetPersistentHashCode();
            // Each shell adds its combined mesh and colour checksum. With no shells, the result is
            // only the rotation and centre fold.
            hashCode = ShellEntities
                .Aggregate(hashCode, (current, shellEntity) => (current * 31) ^ shellEntity.GetChecksum());
            return hashCode;
        }
    }
}
