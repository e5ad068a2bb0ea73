/*
 * Carries an RGBA colour with byte red, green and blue channels and an int alpha.
 */
using Newtonsoft.Json;
namespace Prisarix.RbimSerializer.Serializable
{
    public sealed class SerializableColorData
    {
        /// <summary>
        /// Defaults to white (255, 255, 255) with an alpha of 0.
        /// </summary>
        public SerializableColorData()
        {
            R = 255;
            G = 255;
            B = 255;

            A = 0;
        }

        /// <summary>
        /// The alpha is not range-checked, so any int is stored.
        /// </summary>
        public SerializableColorData(byte r, byte g, byte b, int a)
        {
            R = r;
            G = g;
            B = b;

            A = a;
        }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public int A { get; set; }
    }
}
