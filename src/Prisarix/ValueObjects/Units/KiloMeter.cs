/*
 * Read-only kilometer value that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct KiloMeter
    {
        internal KiloMeter(double value) => Value = value;

        public double Value { get; }
    }
}
