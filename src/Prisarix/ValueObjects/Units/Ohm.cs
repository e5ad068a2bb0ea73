/*
 * Read-only resistance in ohms that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Ohm
    {
        internal Ohm(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
