// Stand-in for SharpGL's Face: the corners of one polygon face.
using System.Collections.Generic;

namespace SharpGL.SceneGraph
{
    /// <summary>One face of a polygon, its corners in order.</summary>
    public class Face
    {
        public List<Index> Indices { get; set; } = new List<Index>();
    }
}
