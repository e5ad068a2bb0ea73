/*
 * Converts between sound pressure in pascals and level in decibels against a 20 µPa reference.
 * FromDecibel computes 0.00002·10^(dB/20), e.g. 20 dB gives 0.0002 Pa. GetValueInDecibel reverses
 * this, so 0.0002 Pa gives 20 dB. A level large enough to overflow to infinity is rejected by the
 * constructor guards.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Units;
using System;

namespace Prisarix.ValueObjects.Sound
{
    [PublicAPI]
    public sealed class SoundPressure : ValueInInternationalSystemOfUnits
    {
        private const double ReferenceSoundPressureInPa = 0.00002;
        private readonly double _valueInPa;

        private SoundPressure(double valueInPa)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInPa, nameof(valueInPa));
            ThrowIf.Argument.Negative(valueInPa, nameof(valueInPa));
            _valueInPa = valueInPa;
        }

        protected internal override double ValueInSI => _valueInPa;

        public static SoundPressure FromPa(double valueInPa)
        {
            return new SoundPressure(valueInPa);
        }

        [PublicAPI]
        public static SoundPressure FromDecibel(double valueInDeciBel)
        {
            var value = ReferenceSoundPressureInPa * Math.Pow(10, valueInDeciBel / 20);
            return new SoundPressure(value);
        }

        public static SoundPressure FromDecibel(Decibel valueInDeciBel)
        {
            return FromDecibel(valueInDeciBel.Value);
        }

        public Pascal GetValueInPa()
        {
            return new Pascal(_valueInPa);
        }

        /// <summary>
        /// A zero pressure gives Math.Log10(0), which is negative infinity.
        /// </summary>
        public Decibel GetValueInDecibel()
        {
            return new Decibel(20 * Math.Log10(_valueInPa / ReferenceSoundPressureInPa));
        }
    }
}
