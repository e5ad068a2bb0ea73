// Stand-in for SharpGL's SceneElement: a named node of the scene graph.
namespace SharpGL.SceneGraph.Core
{
    /// <summary>A node of the scene graph.</summary>
    public class SceneElement
    {
        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
