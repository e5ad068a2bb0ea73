/*
 * Immutable RGB colour with an int transparency, compared by value on all four parts. Its checksum
 * repeats the hash arithmetic on the plain byte values, so the same colour gives the same number
 * in every process.
 */
using System;

namespace Prisarix.EBimSerializer.Serialize
{
    [Serializable]
    public sealed class Color : IEquatable<Color>, IChecksumProvider
    {
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }

        public int Transparency { get; }

        public Color(byte red, byte green, byte blue, int transparency)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Transparency = transparency;
        }

        public bool Equals(Color other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Red == other.Red
                && Green == other.Green
                && Blue == other.Blue
                && Transparency == other.Transparency;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is Color color 
                && Equals(color);
        }

        public override int GetHashCode()
        {
            return ((Red.GetHashCode() * 397 ^ Green.GetHashCode()) * 397 ^ Blue.GetHashCode()) * 397 ^ Transparency;
        }

        /// <summary>
        /// Same fold as GetHashCode, but on the raw values. For Red 1, Green 0, Blue 0 and
        /// Transparency 0 the result is 397 cubed, 62,570,773. EBimBox, EBimCone and ShellEntity
        /// fold this value into their own checksums.
        /// </summary>
        public int GetChecksum()
        {
            return ((Red * 397 ^ Green) * 397 ^ Blue) * 397 ^ Transparency;
        }
    }
}
