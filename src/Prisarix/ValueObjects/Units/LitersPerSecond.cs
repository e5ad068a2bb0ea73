/*
 * Read-only flow in liters per second whose constructor is internal to this assembly.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct LitersPerSecond
    {
        internal LitersPerSecond(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
