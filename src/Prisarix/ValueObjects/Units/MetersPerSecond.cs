/*
 * Read-only speed in meters per second whose constructor is internal to this assembly.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct MetersPerSecond
    {
        internal MetersPerSecond(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
