/*
 * Immutable mass in kilograms held in a sealed class created internally.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public sealed class KiloGram
    {
        internal KiloGram(double value) => Value = value;

        public double Value { get; }
    }
}
