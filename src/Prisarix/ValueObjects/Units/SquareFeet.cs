/*
 * Read-only area in square feet that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct SquareFeet
    {
        internal SquareFeet(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
