/*
 * Read-only density in kilograms per cubic meter that only this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct KiloPerCubicMeter
    {
        internal KiloPerCubicMeter(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
