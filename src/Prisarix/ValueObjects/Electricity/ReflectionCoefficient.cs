/*
 * Represents the reflection coefficient of room surfaces as a share, delegating validation and
 * unit conversion to an Efficiency. Each factory builds the Efficiency first, so whatever range
 * Efficiency enforces applies here. The constructor then caches the share for ValueInSI and
 * subtraction.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;
using ThrowIf = Guard.ThrowIf;

namespace Prisarix.ValueObjects.Electricity
{
    /// <summary>
    ///     Коэффициент отражения стен, потолка, пола в помещении (в долях единицы).
    /// </summary>
    [PublicAPI]
    public sealed class ReflectionCoefficient : ValueInInternationalSystemOfUnits
    {
        #region Private readonly fields

        /// <summary>
        /// Serves as the source for the part and percent conversions, so they match Efficiency's
        /// own output.
        /// </summary>
        private readonly Efficiency _innerValue;
        private readonly Double _valueInParts;

        #endregion

        #region Constructors

        private ReflectionCoefficient(Efficiency efficiency)
        {
            _innerValue = efficiency;
            // Reads the share once from the Efficiency, so ValueInSI matches GetValueInParts.
            _valueInParts = efficiency.GetValueInParts().Value;
        }

        #endregion

        #region Public methods

        [PublicAPI]
        public static ReflectionCoefficient FromParts(Double valueInParts)
            => new ReflectionCoefficient(Efficiency.FromParts(valueInParts));

        /// <summary>
        /// Passes percent input to Efficiency.FromPercents, leaving the scaling to that type.
        /// </summary>
        public static ReflectionCoefficient FromPercents(Double valueInPercents)
            => new ReflectionCoefficient(Efficiency.FromPercents(valueInPercents));

        public static ReflectionCoefficient Parse(String stringValue)
        {
            ThrowIf.Argument.IsNull(stringValue, nameof(stringValue));

            return FromParts(DoubleParser.Parse(stringValue));
        }

        #endregion

        #region ValueInInternationalSystemOfUnits members

        protected internal override Double ValueInSI => _valueInParts;

        #endregion

        #region Subtraction operator

        public static ReflectionCoefficient operator -(ReflectionCoefficient first, ReflectionCoefficient second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // Builds a new coefficient from the difference, which Efficiency re-validates: 0.7 −
            // 0.5 gives 0.2.
            return FromParts(first._valueInParts - second._valueInParts);
        }

        #endregion

        #region Conversion methods

        public Prisarix.ValueObjects.Units.Part GetValueInParts()
            => _innerValue.GetValueInParts();

        public Prisarix.ValueObjects.Units.Percent GetValueInPercents()
            => _innerValue.GetValueInPercents();

        #endregion
    }
}
