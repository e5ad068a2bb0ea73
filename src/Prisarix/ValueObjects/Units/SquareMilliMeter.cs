/*
 * Read-only area in square millimeters whose constructor is internal to this assembly.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct SquareMilliMeter
    {
        internal SquareMilliMeter(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
