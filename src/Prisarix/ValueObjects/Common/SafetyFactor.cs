using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using Prisarix.Extensions;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ValueObjects.Common
{
	/// <summary>
	/// Результат вычислений, физическая величина - Коэффициент безопасности (SafetyFactor)
	/// </summary>
	/// <remarks>Значения рассчитываются исходя из Международной Системы Единиц измерений (SI).</remarks>
	[PublicAPI]
	public sealed class SafetyFactor : ValueInInternationalSystemOfUnits
	{
		/// <summary>
		/// Stored as a multiplier, for example 1.5, with percents cached as 150.
		/// </summary>
		private readonly double _valueInParts;
		private readonly double _valueInPercents;

		/// <returns>
		/// Объект, содержащий результат вычислений Коэффициента безопасности для класса
		/// <see cref="SafetyFactor" />
		/// .
		/// </returns>
		/// <param name="valueInParts">Свойство ValueInParts</param>
		private SafetyFactor(double valueInParts)
		{
			Validate(valueInParts);
			_valueInParts = valueInParts;
			// The percent value is derived once here after validation, so it always matches the
			// parts value.
			_valueInPercents = valueInParts * 100.0;
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Коэффициента безопасности для класса
		/// <see cref="SafetyFactor" />
		/// .
		/// </summary>
		/// <param name="valueInParts">The value In parts.</param>
		[PublicAPI]
		public static SafetyFactor FromParts(double valueInParts)
		{
			return new SafetyFactor(valueInParts);
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Коэффициента безопасности для класса
		/// <see cref="SafetyFactor" />
		/// .
		/// </summary>
		/// <param name="valueInPercents">The value in percents.</param>
		[PublicAPI]
		public static SafetyFactor FromPercents(double valueInPercents)
		{
			// FromPercents(120) gives a factor of 1.2; anything under 100 percent throws.
			return new SafetyFactor(valueInPercents / 100.0);
		}

		/// <summary>
		/// Get value in SI.
		/// </summary>
		protected internal override double ValueInSI => _valueInParts;

		private static void Validate(double valueInParts)
		{
			// Accepts only multipliers of at least 1 that also pass the positive-measure check
			// with a 1e-05 tolerance; 0.99 throws.
			if (valueInParts >= 1.0 && valueInParts.IsValidPositiveMeasure(1e-05))
			{
				return;
			}
			throw new ArgumentException("Invalid factor, value must be >= 1");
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
		[PublicAPI]
		public Percent GetValueInPercents()
		{
			return new Percent(_valueInPercents);
		}
	}
}
