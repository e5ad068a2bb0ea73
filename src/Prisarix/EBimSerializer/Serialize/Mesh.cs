/*
 * A vertex list plus an int face list, compared element by element in order. GetHashCode uses each
 * vertex's runtime hash. GetChecksum instead reads each coordinate in millimetres through
 * GetPersistentHashCode, so it depends only on the stored numbers. ShellEntity folds this checksum
 * into its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize
{
    [Serializable]
    public sealed class Mesh : IEquatable<Mesh>, IChecksumProvider
    {
        public Mesh(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> faces)
        {
            Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));
            Guard.ThrowIf.Argument.IsNull(faces, nameof(faces));
            
            Vertices = vertices;
            Faces = faces;
        }

        public IReadOnlyList<Position3D> Vertices { get; }

        public IReadOnlyList<int> Faces { get; }

        public bool Equals(Mesh other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Order-sensitive: the same vertices or faces in a different order make two meshes
            // unequal.
            return Vertices.SequenceEqual(other.Vertices)
                && Faces.SequenceEqual(other.Faces);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is Mesh mesh 
                && Equals(mesh);
        }

        public override int GetHashCode()
        {
            // Starts at 397 and folds the faces first, then the vertices. Faces [1, 2] with no
            // vertices give (397*397 ^ 1)*397 ^ 2 = 62,570,378, and two empty lists give 397.
            var faceHash = Faces
                .Aggregate(397, (current, face) => (current * 397) ^ face.GetHashCode());

            return Vertices
                .Aggregate(faceHash, (current, vertex) => (current * 397) ^ vertex.GetHashCode());
        }

        public int GetChecksum()
        {
            const int base10Math = 397;

            var faceHash = Faces
                .Aggregate(base10Math, (current, face) => (current * base10Math) ^ face);

            // Vertices are combined by addition rather than XOR, in three steps per vertex in X,
            // Y, Z order. With no vertices, the result is just the face fold.
            foreach (var vertex in Vertices)
            {
                faceHash = (faceHash * base10Math) + vertex.X.GetValueInMm().Value.GetPersistentHashCode();
                faceHash = (faceHash * base10Math) + vertex.Y.GetValueInMm().Value.GetPersistentHashCode();
                faceHash = (faceHash * base10Math) + vertex.Z.GetValueInMm().Value.GetPersistentHashCode();
            }

            return faceHash;
        }
    }
}
