// Stand-in for SharpGL's Index: a face corner that names a vertex.
namespace SharpGL.SceneGraph
{
    /// <summary>A face corner; it names a vertex of the polygon by position.</summary>
    public class Index
    {
        public Index(int vertex)
        {
            Vertex = vertex;
        }

        /// <summary>The position of the vertex in the polygon's vertices.</summary>
        public int Vertex { get; set; }
    }
}
