/*
 * Decibel level with a public constructor, plus addition, subtraction and strict comparisons that
 * all act directly on Value.
 */
using System;
using System.Globalization;

namespace Prisarix.ValueObjects.Units
{
    public struct Decibel
    {
        public Decibel(double value) => Value = value;
        public double Value { get; }

        /// <summary>
        /// Works on level differences, e.g. 80 dB minus 60 dB gives 20 dB.
        /// </summary>
        public static Decibel operator -(Decibel first, Decibel second)
        {
            return new Decibel(first.Value - second.Value);
        }

        public static Decibel operator +(Decibel first, Decibel second)
        {
            return new Decibel(first.Value + second.Value);
        }

        public static bool operator >(Decibel first, Decibel second)
        {
            return first.Value > second.Value;
        }

        public static bool operator <(Decibel first, Decibel second)
        {
            return first.Value < second.Value;
        }

        /// <summary>
        /// Rounds to two decimals in the invariant culture, so 12.3456 prints as 12.35 with a dot
        /// separator.
        /// </summary>
        public override string ToString()
        {
            return Math.Round(Value, 2).ToString(CultureInfo.InvariantCulture);
        }
    }
}
