/*
 * Immutable mass in tonnes held in a sealed class created internally.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public sealed class Tonne
    {
        internal Tonne(double value) => Value = value;

        public double Value { get; }
    }
}
