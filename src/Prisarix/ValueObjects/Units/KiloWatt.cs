/*
 * Read-only kilowatt value that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct KiloWatt
    {
        internal KiloWatt(double value) => Value = value;

        public double Value { get; }
    }
}
