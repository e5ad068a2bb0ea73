// Stand-in for HelixToolkit's Geometry3D and MeshGeometry3D: the triangles a model draws.
using System.Collections.Generic;
using SharpDX;

namespace HelixToolkit.SharpDX.Core
{
    /// <summary>Geometry as positions and the indices that join them.</summary>
    public abstract class Geometry3D
    {
        public IList<Vector3> Positions { get; set; } = new List<Vector3>();

        public IList<int> Indices { get; set; } = new List<int>();
    }

    /// <summary>A triangle mesh: every three indices make a triangle; normals are per position.</summary>
    public class MeshGeometry3D : Geometry3D
    {
        public IList<Vector3> Normals { get; set; } = new List<Vector3>();
    }
}
