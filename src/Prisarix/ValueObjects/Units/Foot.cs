/*
 * Read-only length in feet, created inside this assembly and explicitly castable to double.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Foot
    {
        internal Foot(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// The number of feet.
        /// </summary>
        public static explicit operator double(Foot foot) => foot.Value;
    }
}
