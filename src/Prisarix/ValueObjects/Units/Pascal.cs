/*
 * Pascal reading, returned for example by the Pressure and SoundPressure getters.
 */
using JetBrains.Annotations;

namespace Prisarix.ValueObjects.Units
{
    [PublicAPI]
    public struct Pascal
    {
        internal Pascal(double value) => Value = value;

        [PublicAPI]
        public double Value { get; }
    }
}
