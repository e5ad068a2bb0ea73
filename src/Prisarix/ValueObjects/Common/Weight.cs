/*
 * Weight value object stored in kilograms; its constructor rejects negative, infinite and NaN
 * values. Factories and getters convert grams and tonnes with factors of 1000, and dividing by a
 * Distance gives a LinearWeight in grams per metre.
 */
using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using Prisarix.Guard;

namespace Prisarix.ValueObjects.Common
{
    [PublicAPI]
    public sealed class Weight : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInKg;
        private const int GInKg = 1000;
        private const int KgInT = 1000;


        private Weight(double valueInKg)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInKg, nameof(valueInKg));
            ThrowIf.Argument.Negative(valueInKg, nameof(valueInKg));
            _valueInKg = valueInKg;
        }

        protected internal override double ValueInSI => _valueInKg;

        public static Weight FromKg(double valueFromKg) => new Weight(valueFromKg);

        public static Weight FromG(double valueFromG) => FromKg(valueFromG / GInKg);


        public static Weight FromT(double valueFromT) => FromKg(valueFromT * KgInT);

        public ValueObjects.Units.Gram GetValueInG() => new ValueObjects.Units.Gram(_valueInKg * GInKg);

        public KiloGram GetValueInKg() => new KiloGram(_valueInKg);


        public Tonne GetValueInT() => new Tonne(_valueInKg / KgInT);

        public static LinearWeight operator /(Weight weight, Distance distance)
        {
            ThrowIf.Argument.IsNull(weight, nameof(weight));
            ThrowIf.Argument.IsNull(distance, nameof(distance));
            // The distance must be positive, which rules out a zero divisor.
            ThrowIf.Argument.NegativeOrZero(distance.ValueInSI, nameof(distance));
            // Converts to grams and metres before dividing: 2 kg over 4 m gives 2000 / 4 = 500
            // g/m.
            return LinearWeight.FromGPerM(weight.GetValueInG().Value / distance.GetValueInM().Value);
        }
    }
}
