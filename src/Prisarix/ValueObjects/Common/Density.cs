using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using Prisarix.Extensions;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ValueObjects.Common
{
	/// <summary>
	/// Результат вычислений, физическая величина - Плотность (Density)
	/// </summary>
	/// <remarks>Значения рассчитываются исходя из Международной Системы Единиц измерений (SI).</remarks>
	[PublicAPI]
	public sealed class Density : ValueInInternationalSystemOfUnits
	{
		/// <summary>
		/// Density must be finite and non-negative, so subtraction that goes below zero throws.
		/// </summary>
		private readonly double _valueInKgPerCubicMeter;

		/// <summary>
		/// Объект, содержащий результат вычислений Плотности для класса <see cref="Density" />.
		/// </summary>
		/// <param name="valueInKgPerCubicMeter">The value in kg per cubic m.</param>
		private Density(double valueInKgPerCubicMeter)
		{
			Argument.IsInfinityOrNaN(valueInKgPerCubicMeter, nameof(valueInKgPerCubicMeter));
			Argument.Negative(valueInKgPerCubicMeter, nameof(valueInKgPerCubicMeter));

			_valueInKgPerCubicMeter = valueInKgPerCubicMeter;
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Плотности для класса <see cref="Density" />.
		/// </summary>
		/// <param name="valueInKgPerCubicMeter">The value in SI.</param>
		public static Density FromKgPerCubicMeter(double valueInKgPerCubicMeter)
		{
			return new Density(valueInKgPerCubicMeter);
		}

		/// <summary>
		/// Get value in SI.
		/// </summary>
		protected internal override double ValueInSI => _valueInKgPerCubicMeter;

		/// <returns> Абсолютная командная разница между двумя экземплярами </returns>
		/// <param name="other">Экземпляр</param>
		[Pure]
		public Density Difference(Density other)
		{
			Argument.IsNull(other, nameof(other));

			// Subtracting the smaller from the larger keeps the result non-negative, which the
			// constructor requires.
			return this > other ? this - other : other - this;
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Density operator +
			(Density first, Density second)
		{
			Argument.IsNull(second, nameof(second));
			Argument.IsNull(first, nameof(first));

			return FromKgPerCubicMeter(first._valueInKgPerCubicMeter + second._valueInKgPerCubicMeter);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Density operator -
			(Density first, Density second)
		{
			Argument.IsNull(second, nameof(second));
			Argument.IsNull(first, nameof(first));

			return FromKgPerCubicMeter(first._valueInKgPerCubicMeter - second._valueInKgPerCubicMeter);
		}

		/// <summary>
		/// Equalses the specified extension.
		/// </summary>
		/// <param name="density">The extension.</param>
		/// <param name="epsilon">The epsilon.</param>
		public bool Equals(Density density, Density epsilon)
		{
			// Compares the absolute difference with epsilon inclusively; a null density is caught
			// by the check inside Difference.
			return Difference(density) <= epsilon;
		}
		
		/// <summary>
		/// Gets the value in kg per cubic meter.
		/// </summary>
		/// <returns></returns>
		public KiloPerCubicMeter GetValueInKgPerCubicMeter()
		{
			return new KiloPerCubicMeter(_valueInKgPerCubicMeter);
		}
	}
}
