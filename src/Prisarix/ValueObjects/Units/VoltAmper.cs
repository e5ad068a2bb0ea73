/*
 * Volt-ampere reading, returned for example by ApparentPower.GetValueInVoltAmperes.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct VoltAmper
    {
        internal VoltAmper(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
