/*
 * Read-only ampere value that only this assembly can construct, with zero as the default.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Amper
    {
        internal Amper(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
