// Stand-in for HelixToolkit's materials: the colours a model is drawn in.
using SharpDX;

namespace HelixToolkit.Wpf.SharpDX
{
    /// <summary>How a model's surface is coloured.</summary>
    public abstract class Material
    {
    }

    /// <summary>A lit surface with ambient and diffuse colours.</summary>
    public class PhongMaterial : Material
    {
        public Color4 AmbientColor { get; set; } = new Color4(0f, 0f, 0f, 1f);

        public Color4 DiffuseColor { get; set; } = new Color4(1f, 1f, 1f, 1f);
    }

    /// <summary>An unlit surface of one colour.</summary>
    public class DiffuseMaterial : Material
    {
        public Color4 DiffuseColor { get; set; } = new Color4(1f, 1f, 1f, 1f);
    }

    /// <summary>Ready-made lit materials; each read gives a new one.</summary>
    public static class PhongMaterials
    {
        public static PhongMaterial Gray => Of(0.5f, 0.5f, 0.5f);

        public static PhongMaterial Red => Of(1f, 0f, 0f);

        public static PhongMaterial Green => Of(0f, 0.5f, 0f);

        public static PhongMaterial Blue => Of(0f, 0f, 1f);

        private static PhongMaterial Of(float red, float green, float blue)
        {
            return new PhongMaterial
            {
                AmbientColor = new Color4(red * 0.2f, green * 0.2f, blue * 0.2f, 1f),
                DiffuseColor = new Color4(red, green, blue, 1f),
            };
        }
    }
}
