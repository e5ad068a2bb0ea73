/*
 * Color value with four byte channels that packs to and from a 32-bit ARGB int, with alpha in the
 * top byte. Equality compares all four channels, and the hash is the packed value. Static
 * converters build the int from bytes or from 0..1 doubles, and rebuild a color from an int.
 */
namespace Prisarix
{
    public struct CwColor
    {
        /// <summary>
        /// Built with the three-argument constructor, so alpha is 255. None is therefore opaque
        /// black and equals CwColors.Black.
        /// </summary>
        public static readonly CwColor None = new CwColor(0, 0, 0);

        public CwColor(byte r, byte g, byte b)
          : this()
        {
            R = r;
            G = g;
            B = b;
            A = 255;
        }

        /// <summary>
        /// The chained constructor sets the RGB channels and alpha 255 first. Only after that does
        /// this body overwrite A.
        /// </summary>
        public CwColor(byte a, byte r, byte g, byte b)
            : this(r, g, b)
        {
            A = a;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public byte A { get; }

        #region Equals

        /// <summary>
        /// Two colors that differ only in alpha are unequal.
        /// </summary>
        public static bool operator ==(CwColor color1, CwColor color2)
        {
            if (color1.A != color2.A) return false;
            if (color1.R != color2.R) return false;
            if (color1.G != color2.G) return false;
            if (color1.B != color2.B) return false;
            return true;
        }

        /// <inheritdoc/>
        public static bool operator !=(CwColor color1, CwColor color2)
        {
            return !(color1 == color2);
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            return (obj is CwColor) && this == (CwColor)obj;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // The packed value keeps every bit of the four channels, so equal colors share a hash
            // and unequal colors never collide.
            return this.ToArgb();
        }

        #endregion

        #region ToArgb

        public int ToArgb()
        {
            return ConvertByteToInt(A, R, G, B);
        }

        #endregion

        #region Converters

        public static CwColor ConvertIntToColor(int color)
        {
            // Uses the four-argument constructor (a, r, g, b). For example, 0xFF102030 gives
            // A=255, R=16, G=32, B=48.
            return new CwColor(((byte)(color >> 24)), ((byte)(color >> 16)), ((byte)(color >> 8)), ((byte)color));
        }

        public static int ConvertByteToInt(byte a, byte r, byte g, byte b)
        {
            // When a is 128 or more, the sign bit is set, so opaque colors give negative ints. For
            // example, (255,0,0,0) gives 0xFF000000, which is -16777216.
            return (a << 24) | (r << 16) | (g << 8) | b;
        }

        public static int ConvertDoubleToInt(double alpha, double red, double green, double blue)
        {
            // Each double is scaled to 0..255 and truncated toward zero. For example, 1.0 gives
            // 255 and 0.5 gives 127.
            var a = (byte)(255 * alpha);
            var r = (byte)(255 * red);
            var g = (byte)(255 * green);
            var b = (byte)(255 * blue);
            return (a << 24) | (r << 16) | (g << 8) | b;
        }
        #endregion

        public override string ToString()
        {
            // Eight uppercase hex digits in ARGB order. For example, opaque red gives "#FFFF0000".
            return $"#{ToArgb():X8}";
        }

        /// <summary>
        /// The three-value form drops alpha.
        /// </summary>
        public void Deconstruct(out int r, out int g, out int b)
        {
            r = R;
            g = G;
            b = B;
        }

        public void Deconstruct(out int a, out int r, out int g, out int b)
        {
            a = A;
            r = R;
            g = G;
            b = B;
        }
    }
}
