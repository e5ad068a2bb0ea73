/*
 * Pairs one Mesh with one Color as a coloured part of an EBimCustomGraphic. Equality, hash and
 * checksum each combine the two parts, mesh first.
 */
using System;
using Prisarix.Common.Guard;

namespace Prisarix.EBimSerializer.Serialize
{
    [Serializable]
    public sealed class ShellEntity : IEquatable<ShellEntity>, IChecksumProvider
    {
        public ShellEntity(Mesh mesh, Color color)
        {
            Guard.ThrowIf.Argument.IsNull(mesh, nameof(mesh));
            Guard.ThrowIf.Argument.IsNull(color, nameof(color));

            Mesh = mesh;
            Color = color;
        }

        public Mesh Mesh { get; }

        public Color Color { get; }

        public bool Equals(ShellEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Equals(Mesh, other.Mesh)
                && Equals(Color, other.Color);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is ShellEntity shellEntity 
                && Equals(shellEntity);
        }

        public override int GetHashCode()
        {
            return (Mesh.GetHashCode() * 397) ^ Color.GetHashCode();
        }

        public int GetChecksum()
        {
            // Mesh checksum times 397, XOR the colour checksum. An empty mesh (checksum 397) with
            // an all-zero colour gives 397 * 397 = 157,609.
            return (Mesh.GetChecksum() * 397) ^ Color.GetChecksum();
        }
    }
}
