// Stand-in for Xbim, written from the callers: a triangle mesh of positions and index triples.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xbim.Common.Geometry
{
    public sealed class XbimMeshGeometry3D
    {
        public List<XbimPoint3D> Positions { get; } = new List<XbimPoint3D>();

        /// <summary>
        /// Three indices into Positions per triangle.
        /// </summary>
        public List<int> TriangleIndices { get; } = new List<int>();

        public int TriangleIndexCount => TriangleIndices.Count;

        /// <summary>
        /// Marks the start of a batch of changes; the mesh keeps no derived data, so nothing is held back.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        /// <summary>
        /// Appends another mesh, shifting its indices past the positions already here.
        /// </summary>
        public void Add(XbimMeshGeometry3D mesh)
        {
            if (mesh == null)
                throw new ArgumentNullException(nameof(mesh));
            var offset = Positions.Count;
            Positions.AddRange(mesh.Positions);
            TriangleIndices.AddRange(mesh.TriangleIndices.Select(i => i + offset));
        }

        /// <summary>
        /// The box around all positions; an empty box at the origin for an empty mesh.
        /// </summary>
        public XbimRect3D GetBounds()
        {
            if (Positions.Count == 0)
                return new XbimRect3D(0, 0, 0, 0, 0, 0);
            double minX = double.MaxValue, minY = double.MaxValue, minZ = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue, maxZ = double.MinValue;
            foreach (var p in Positions)
            {
                minX = Math.Min(minX, p.X); maxX = Math.Max(maxX, p.X);
                minY = Math.Min(minY, p.Y); maxY = Math.Max(maxY, p.Y);
                minZ = Math.Min(minZ, p.Z); maxZ = Math.Max(maxZ, p.Z);
            }
            return new XbimRect3D(minX, minY, minZ, maxX - minX, maxY - minY, maxZ - minZ);
        }
    }
}
