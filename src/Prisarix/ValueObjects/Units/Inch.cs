/*
 * Read-only inch value that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Inch
    {
        internal Inch(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
