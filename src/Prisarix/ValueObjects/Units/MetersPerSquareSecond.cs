/*
 * Read-only acceleration in meters per square second, constructed only inside this assembly.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct MetersPerSquareSecond
    {
        internal MetersPerSquareSecond(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
