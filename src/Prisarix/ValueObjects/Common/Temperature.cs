using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ValueObjects.Common
{
	/// <summary>
	/// Результат вычислений, физическая величина - Температура (Temperature)
	/// </summary>
	/// <remarks>Значения рассчитываются исходя из Международной Системы Единиц измерений (SI).</remarks>
	[PublicAPI]
	public sealed class Temperature : ValueInInternationalSystemOfUnits
	{
		/// <summary>
		/// The exact offset is used, so 0 °C is stored as 273.15 K.
		/// </summary>
		private const double KelvinCelsiusDiff = 273.15;

		private readonly double _valueInK;

		/// <summary>
		/// Объект, содержащий результат вычислений Температуры для класса <see cref="Temperature" />
		/// .
		/// </summary>
		/// <param name="valueInK">Свойство ValueInK</param>
		private Temperature(double valueInK)
		{
			Argument.IsInfinityOrNaN(valueInK, nameof(valueInK));
			// Negative Kelvin is rejected, so FromC(-274) throws.
			Argument.Negative(valueInK, nameof(valueInK));

			_valueInK = valueInK;
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Температуры для класса <see cref="Temperature" />
		/// .
		/// </summary>
		/// <param name="valueInC">The value in c.</param>
		public static Temperature FromC(double valueInC)
		{
			// Temperatures in Celsius are shifted into Kelvin before validation.
			return new Temperature(valueInC + KelvinCelsiusDiff);
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Температуры для класса <see cref="Temperature" />
		/// .
		/// </summary>
		/// <param name="valueInK">The value in k.</param>
		public static Temperature FromK(double valueInK)
		{
			return new Temperature(valueInK);
		}

		/// <summary>
		/// Get value in SI.
		/// </summary>
		protected internal override double ValueInSI => _valueInK;
		/// <returns>Если равно, значит <c>истина</c></returns>
		/// <param name="other">Другой объект</param>
		/// <param name="epsilon">Точность</param>
		public bool Equals(Temperature other, double epsilon)
		{
			Argument.IsNull(other, nameof(other));

			// Epsilon is a raw number in Kelvin, and a gap exactly equal to it counts as equal.
			return Math.Abs(other.ValueInSI - ValueInSI) <= epsilon;
		}

		/// <summary>
		/// Gets the value in k.
		/// </summary>
		public Kelvin GetValueInK()
		{
			return new Kelvin(_valueInK);
		}

		/// <summary>
		/// Gets the value in c.
		/// </summary>
		public Celsius GetValueInC()
		{
			// Uses the same 273.15 offset as FromC, so the round trip from Celsius returns the input.
			return new Celsius(_valueInK - KelvinCelsiusDiff);
		}
	}
}
