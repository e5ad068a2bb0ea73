/*
 * Read-only angle in radians, created inside this assembly and explicitly castable to double.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Radian
    {
        internal Radian(double value) => Value = value;

        public double Value { get; }

        /// <summary>
        /// The number of radians.
        /// </summary>
        public static explicit operator double(Radian radian) => radian.Value;
    }
}
