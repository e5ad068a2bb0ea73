using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ValueObjects.Common
{
	/// <summary>
	/// Результат вычислений, физическая величина - Линейный вес (LinearWeight)
	/// </summary>
	/// <remarks>Значения рассчитываются исходя из Международной Системы Единиц измерений (SI).</remarks>
	[PublicAPI]
	public sealed class LinearWeight : ValueInInternationalSystemOfUnits
	{
		/// <summary>
		/// Stored in grams per metre; kilograms per metre are derived by dividing by 1000.
		/// </summary>
		private readonly double _valueInGPerM;
		private const int GInKg = 1000;

		/// <summary>
		/// Объект, содержащий результат вычислений Линейного веса для класса <see cref="LinearWeight" />.
		/// </summary>
		/// <param name="valueInGPerM">The value in g per m.</param>
		private LinearWeight(double valueInGPerM)
		{
			Argument.IsInfinityOrNaN(valueInGPerM, nameof(valueInGPerM));
			// Negative linear weight is rejected along with infinity and NaN.
			Argument.Negative(valueInGPerM, nameof(valueInGPerM));

			_valueInGPerM = valueInGPerM;
		}

		/// <summary>
		/// Get value in SI.
		/// </summary>
		protected internal override double ValueInSI => _valueInGPerM / GInKg;

		/// <summary>
		/// Объект, содержащий результат вычислений Линейного веса для класса <see cref="LinearWeight" />.
		/// </summary>
		/// <param name="valueInGPerM">The value in g per m.</param>
		public static LinearWeight FromGPerM(double valueInGPerM)
		{
			return new LinearWeight(valueInGPerM);
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Линейного веса для класса <see cref="LinearWeight" />.
		/// </summary>
		/// <param name="valueInKgPerM">The value in kg per m.</param>
		public static LinearWeight FromKgPerM(double valueInKgPerM)
		{
			// 2.5 kg/m becomes 2500 g/m.
			return FromGPerM(valueInKgPerM * GInKg);
		}

		/// <summary>
		/// Gets the value in G per M.
		/// </summary>
		public GramPerMeter GetValueInGPerM()
		{
			return new GramPerMeter(_valueInGPerM);
		}

		/// <summary>
		/// Gets the value in kg per M.
		/// </summary>
		[PublicAPI]
		public KiloGramPerMeter GetValueInKgPerM()
		{
			return new KiloGramPerMeter(_valueInGPerM / GInKg);
		}

		/// <returns> Результат вычислений </returns>
		/// <param name="linearWeight">Первый операнд</param>
		/// <param name="distance">Второй операнд</param>
		public static Weight operator *
			(
			LinearWeight linearWeight,
			Distance distance
			)
		{
			Argument.IsNull(linearWeight, nameof(linearWeight));
			Argument.IsNull(distance, nameof(distance));

			// Kilograms per metre times metres gives kilograms: 2 kg/m × 3 m = 6 kg.
			return Weight.FromKg(linearWeight.GetValueInKgPerM().Value * distance.GetValueInM().Value);
		}
	}
}
