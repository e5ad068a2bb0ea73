/*
 * Holds a load factor as a plain ratio and checks it at construction against InInterval(0.65,
 * 8.0). It can be created from parts, from percents or from text. Every operator result goes back
 * through FromParts, so arithmetic that leaves the interval throws ArgumentException rather than
 * returning an out-of-range factor. The getters return the ratio as a Part, or multiplied by 100
 * as a Percent.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Units;
using System;

namespace Prisarix.ValueObjects.Electricity
{
    [PublicAPI]
    public sealed class CalculatedLoadFactor : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInParts;

        private CalculatedLoadFactor(double valueInParts)
        {
            if (valueInParts.InInterval(0.65, 8.0) == false)
                throw new ArgumentException("factor value must be from 0.65 to 8");
            _valueInParts = valueInParts;
        }

        public static CalculatedLoadFactor FromParts(double valueInParts)
        {
            return new CalculatedLoadFactor(valueInParts);
        }

        /// <summary>
        /// Divides by 100 before validation, e.g. 150 percent becomes 1.5 parts.
        /// </summary>
        public static CalculatedLoadFactor FromPercents(double valueInPercents)
        {
            return new CalculatedLoadFactor(valueInPercents / 100);
        }

        /// <summary>
        /// Null text throws before parsing, and the parsed number still has to pass the range
        /// check.
        /// </summary>
        public static CalculatedLoadFactor Parse(string stringValue)
        {
            ThrowIf.Argument.IsNull(stringValue, nameof(stringValue));
            return FromParts(DoubleParser.Parse(stringValue));
        }

        protected internal override double ValueInSI => _valueInParts;

        /// <summary>
        /// The difference must itself fall in the interval, e.g. 2.0 - 1.5 = 0.5 throws.
        /// </summary>
        public static CalculatedLoadFactor operator -(CalculatedLoadFactor first, CalculatedLoadFactor second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromParts(first.ValueInSI - second.ValueInSI);
        }

        /// <summary>
        /// The product is checked again, e.g. 5.0 times 2 gives 10 and throws.
        /// </summary>
        public static CalculatedLoadFactor operator *(CalculatedLoadFactor first, double second)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromParts(first.ValueInSI * second);
        }

        /// <summary>
        /// Scales the power's SI value, e.g. 1.2 times 1000 W gives 1200 W.
        /// </summary>
        public static Power operator *(CalculatedLoadFactor first, Power second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return Power.FromWatts(first.ValueInSI * second.ValueInSI);
        }

        public Part GetValueInParts()
        {
            return new Part(_valueInParts);
        }

        /// <summary>
        /// For example, 1.5 parts returns Percent 150.
        /// </summary>
        public Percent GetValueInPercents()
        {
            return new Percent(_valueInParts * 100);
        }
    }
}
