// Stand-in for Nexus, written from its callers: a colour of red, green and blue parts from 0 to 1.
namespace Nexus.Graphics.Colors
{
    public struct ColorRgbF
    {
        public float R;
        public float G;
        public float B;

        public ColorRgbF(float r, float g, float b)
        {
            R = r;
            G = g;
            B = b;
        }

        public override string ToString() => $"({R}, {G}, {B})";
    }
}
