/*
 * Read-only degrees Celsius, and the internal constructor keeps creation inside this assembly.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Celsius
    {
        internal Celsius(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
