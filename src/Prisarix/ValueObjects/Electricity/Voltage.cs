/*
 * Represents voltage in volts as an immutable, finite, non-negative value. Dividing by another
 * voltage yields a plain ratio, and scaling by a Double keeps the Voltage type. Multiplying with a
 * Current in either order yields a Power, and each typed result passes through a guarded
 * constructor.
 */
using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;
using ThrowIf = Guard.ThrowIf;

namespace Prisarix.ValueObjects.Electricity
{
    /// <summary>
    ///     Электрическое напряжение.
    /// </summary>
    /// <remarks>
    ///     Работа, которую совершают силы электрического поля при перемещении единичного положительного заряда между точками электрического поля.
    /// </remarks>
    [PublicAPI]
    public sealed class Voltage : ValueInInternationalSystemOfUnits
    {
        #region Private readonly fields

        private readonly Double _valueInVolts;

        #endregion

        #region Constructors

        private Voltage(Double valueInVolts)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInVolts, nameof(valueInVolts));
            // Negative volts throw, so scaling by a negative number fails at construction.
            ThrowIf.Argument.Negative(valueInVolts, nameof(valueInVolts));

            _valueInVolts = valueInVolts;
        }

        #endregion

        #region Public methods

        [PublicAPI]
        public static Voltage FromVolts(Double valueInVolts)
            => new Voltage(valueInVolts);

        #endregion

        #region ValueInInternationalSystemOfUnits members

        protected internal override Double ValueInSI => _valueInVolts;

        #endregion

        #region Division operators

        // Кратность напряжения Uimp / Un
        public static Double operator /(Voltage first, Voltage second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // Returns a plain ratio, with no zero check: 4000 V / 230 V gives about 17.4.
            return first.ValueInSI / second.ValueInSI;
        }

        public static Voltage operator /(Voltage first, Double second)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));

            // 230 V / 2 gives 115 V. Dividing by zero yields infinity or NaN, which throws in the
            // constructor.
            return FromVolts(first.ValueInSI / second);
        }

        #endregion

        #region Multiplication operators

        public static Power operator *(Voltage voltage, Current current)
        {
            ThrowIf.Argument.IsNull(current, nameof(current));
            ThrowIf.Argument.IsNull(voltage, nameof(voltage));

            // Computes P = U × I: 230 V × 10 A gives 2300 W. The overload below takes the Current
            // first and computes the same product.
            return Power.FromWatts(voltage.ValueInSI * current.ValueInSI);
        }

        public static Power operator *(Current current, Voltage voltage)
        {
            ThrowIf.Argument.IsNull(voltage, nameof(voltage));
            ThrowIf.Argument.IsNull(current, nameof(current));

            return Power.FromWatts(voltage.ValueInSI * current.ValueInSI);
        }

		public static Voltage operator *(Voltage first, Double second)
		{
			ThrowIf.Argument.IsNull(first, nameof(first));

			// 230 V × 1.1 gives 253 V.
			return FromVolts(first.ValueInSI * second);
		}

		#endregion

		#region Equality members

		public Boolean Equals(Voltage other, Voltage epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(other, nameof(other));

            // Compares in volts against the tolerance: 230 V and 231 V with epsilon 2 V are equal.
            return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
        }

        #endregion

        #region Conversion methods

        public Prisarix.ValueObjects.Units.Volt GetValueInVolts()
            => new Prisarix.ValueObjects.Units.Volt(_valueInVolts);

        #endregion
    }
}
