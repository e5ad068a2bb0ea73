using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using Prisarix.Extensions;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ValueObjects.Common
{
	/// <summary>
	/// Результат вычислений, физическая величина - Эффективность (Efficiency)
	/// </summary>
	/// <remarks>Значения рассчитываются исходя из Международной Системы Единиц измерений (SI).</remarks>
	[PublicAPI]
	public sealed class Efficiency : ValueInInternationalSystemOfUnits
	{
		/// <summary>
		/// Kept as a fraction from 0 to 1, with percents cached as that fraction times 100.
		/// </summary>
		private readonly double _valueInParts;
		private readonly double _valueInPercents;

		/// <returns>
		/// Объект, содержащий результат вычислений Эффективности для класса
		/// <see cref="Efficiency" />
		/// .
		/// </returns>
		/// <param name="valueInParts">Свойство ValueInParts</param>
		private Efficiency(double valueInParts)
		{
			// Values just outside 0..1 by up to 1e-05 are accepted as stored, so 1.000005 passes
			// unchanged.
			if (!valueInParts.InInterval(0.0, 1.0, 1e-05))
			{
				throw new ArgumentException("efficiency value must be from 0 to 1");
			}
			_valueInParts = valueInParts;
			_valueInPercents = valueInParts * 100.0;
		}

		/// <returns>
		/// Объект, содержащий результат вычислений Эффективности для класса
		/// <see cref="Efficiency" />
		/// .
		/// </returns>
		/// <param name="valueInParts">The value In parts.</param>
		public static Efficiency FromParts(double valueInParts)
		{
			return new Efficiency(valueInParts);
		}

		/// <returns>
		/// Объект, содержащий результат вычислений Эффективности для класса
		/// <see cref="Efficiency" />
		/// .
		/// </returns>
		/// <param name="valueInPercents">The value in percents.</param>
		public static Efficiency FromPercents(double valueInPercents)
		{
			// FromPercents(85) stores 0.85; 150 percent becomes 1.5 and is rejected.
			return new Efficiency(valueInPercents / 100);
		}

		/// <summary>
		/// Get value in SI.
		/// </summary>
		protected internal override double ValueInSI => _valueInParts;

		public static Efficiency Parse(string stringValue)
		{
			Argument.IsNull(stringValue, nameof(stringValue));

			// Parses the text as a fraction, not a percent, so "0.9" is valid while "90" throws.
			return FromParts(DoubleParser.Parse(stringValue));
		}

		/// <returns> Result of operation binary</returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Efficiency operator -
			(Efficiency first, Efficiency second)
		{
			Argument.IsNull(second, nameof(second));
			Argument.IsNull(first, nameof(first));
			// The result must still fall within 0..1; subtracting a larger efficiency gives a
			// negative result that throws.
			return FromParts(first.ValueInSI - second.ValueInSI);
		}

		/// <summary>
		/// Gets the value in parts.
		/// </summary>
		public Part GetValueInParts()
		{
			return new Part(_valueInParts);
		}

		/// <summary>
		/// Gets the value in percents.
		/// </summary>
		public Percent GetValueInPercents()
		{
			return new Percent(_valueInPercents);
		}
		[Pure]
		public Efficiency Difference(Efficiency other)
		{
			Argument.IsNull(other, nameof(other));

			// Subtracts the smaller from the larger so the result stays within 0..1.
			return this > other ? this - other : other - this;
		}
	}
}
