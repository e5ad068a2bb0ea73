/*
 * Describes one piece of export graphics: a material id and the triangle list taken from a
 * MeshView. Two graphics are equal when their material matches and their triangles match in the
 * same order, and GetHashCode walks the triangles in that same order so it agrees with Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.Guard;

namespace Prisarix.RbimExchange.Export.Data
{
    /// <summary>
    /// Описание графического объекта
    /// </summary>
    public sealed class Graphic : IEquatable<Graphic>
    {
        /// <summary>
        /// Материал графического объекта
        /// </summary>
        public int MaterialId { get; }

        /// <summary>
        /// Массив уникальных вершин объекта, отсортированных в порядке добавления на сетке
        /// </summary>
        public IReadOnlyList<MeshTriangle> MeshTriangles { get; }

        public Graphic(MeshView mesh)
        {
            ThrowIf.Argument.IsNull(mesh, nameof(mesh));
            // The triangles are not copied: this keeps the view's own list, so triangles added to
            // that MeshView afterwards also change this Graphic's equality and hash.
            MaterialId = mesh.MaterialId;
            MeshTriangles = mesh.Triangles;
        }

        #region Equality comparison

        public bool Equals(Graphic other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (MaterialId != other.MaterialId)
            {
                return false;
            }

            return MeshTriangles.SequenceEqual(other.MeshTriangles);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is Graphic graphic && Equals(graphic);
        }

        /// <summary>
        /// The hash depends on triangle order and wraps on overflow in the default unchecked
        /// context. For material 2 and triangle hashes h1, h2 it is 2*31 + (h1*31 + h2).
        /// </summary>
        public override int GetHashCode()
            => MaterialId * 31 +
               MeshTriangles.Aggregate(0, (current, meshTriangle) => current * 31 + meshTriangle.GetHashCode());
    }
}
#endregion
