// Stand-in for SharpGL's Polygon: a mesh of vertices and faces with one material.
using System.Collections.Generic;
using System.Linq;
using SharpGL.SceneGraph.Assets;
using SharpGL.SceneGraph.Core;

namespace SharpGL.SceneGraph.Primitives
{
    /// <summary>A mesh: vertices, faces that index them, and a material.</summary>
    public class Polygon : SceneElement
    {
        public Polygon()
        {
            Name = "Polygon";
        }

        public List<Vertex> Vertices { get; set; } = new List<Vertex>();

        public List<Face> Faces { get; set; } = new List<Face>();

        public Material Material { get; set; }

        /// <summary>
        /// Checks that every face has at least three corners, each naming an existing vertex.
        /// With <paramref name="fixProblems"/> the bad faces are removed and the result is true.
        /// </summary>
        public bool Validate(bool fixProblems)
        {
            Vertices ??= new List<Vertex>();
            Faces ??= new List<Face>();
            bool IsBad(Face face) => face?.Indices == null || face.Indices.Count < 3
                || face.Indices.Any(index => index == null || index.Vertex < 0 || index.Vertex >= Vertices.Count);
            if (!Faces.Any(IsBad))
            {
                return true;
            }
            if (!fixProblems)
            {
                return false;
            }
            Faces.RemoveAll(IsBad);
            return true;
        }
    }
}
