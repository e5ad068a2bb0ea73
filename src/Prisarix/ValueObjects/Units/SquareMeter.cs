/*
 * Read-only area in square meters that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct SquareMeter
    {
        internal SquareMeter(double value) => Value = value;

        public double Value { get; }
    }
}
