// Stand-in for SharpGL's Vertex: a point or vector of three floats.
namespace SharpGL.SceneGraph
{
    /// <summary>A point or vector in single precision.</summary>
    public struct Vertex
    {
        public Vertex(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }
    }
}
