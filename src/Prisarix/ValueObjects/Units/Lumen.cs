/*
 * Read-only lumen value that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Lumen
    {
        internal Lumen(double value) => Value = value;

        public double Value { get; }
    }
}
