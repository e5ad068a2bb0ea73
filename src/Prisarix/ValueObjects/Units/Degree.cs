/*
 * Read-only angle in degrees that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Degree
    {
        internal Degree(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
