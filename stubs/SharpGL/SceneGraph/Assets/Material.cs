// Stand-in for SharpGL's Material: the colour a polygon is lit with.
using System.Drawing;

namespace SharpGL.SceneGraph.Assets
{
    /// <summary>The colour of a surface.</summary>
    public class Material
    {
        public Color Diffuse { get; set; } = Color.FromArgb(255, 204, 204, 204);
    }
}
