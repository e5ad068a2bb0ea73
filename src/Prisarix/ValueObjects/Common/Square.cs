using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using Prisarix.Extensions;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ValueObjects.Common
{
	/// <summary>
	/// Результат вычислений, физическая величина - Квадрат (Square)
	/// </summary>
	/// <remarks>Значения рассчитываются исходя из Международной Системы Единиц измерений (SI).</remarks>
	[PublicAPI]
	public sealed class Square : ValueInInternationalSystemOfUnits
	{
		// ReSharper disable once InconsistentNaming
		private const double Mm2InOneM2 = 1000000;

		/// <summary>
		/// One square foot is 304.8² mm².
		/// </summary>
		private const double Mm2InOneFt2 = 92903.04000000001;

		// ReSharper disable once InconsistentNaming
		private readonly double _valueInM2;

		// ReSharper disable once InconsistentNaming
		private readonly double _valueInMm2;

		/// <summary>
		/// Объект, содержащий результат вычислений Квадрата для класса
		/// <see cref="Square" />
		/// .
		/// </summary>
		/// <param name="valueInMm2">Свойство <see cref="_valueInM2" /></param>
		private Square(double valueInMm2)
		{
			// Area must be finite and non-negative, so subtraction or a product of opposite-signed
			// coordinates that goes below zero throws.
			Argument.IsInfinityOrNaN(valueInMm2, nameof(valueInMm2));
			Argument.Negative(valueInMm2, nameof(valueInMm2));

			_valueInMm2 = valueInMm2;
			// Square metres are derived from the millimetre value: 2,000,000 mm² gives 2 m².
			_valueInM2 = valueInMm2 / Mm2InOneM2;
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Квадрата для класса
		/// <see cref="Square" />
		/// .
		/// </summary>
		/// <param name="valueInMm2">The value in mm2.</param>
		[PublicAPI]
		public static Square FromMm2(double valueInMm2)
		{
			return new Square(valueInMm2);
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Квадрата для класса
		/// <see cref="Square" />
		/// .
		/// </summary>
		/// <param name="valueInM2">Свойство <see cref="_valueInM2" /></param>
		public static Square FromM2(double valueInM2)
		{
			// Converts metres to millimetres before validating, so FromM2(1) stores 1,000,000 mm².
			return FromMm2(valueInM2 * Mm2InOneM2);
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Квадрата для класса
		/// <see cref="Square" />
		/// .
		/// </summary>
		/// <param name="valueInFt2">The value in ft2.</param>
		public static Square FromFt2(double valueInFt2)
		{
			return FromMm2(valueInFt2 * Mm2InOneFt2);
		}

		/// <summary>
		/// Get value in SI.
		/// </summary>
		protected internal override double ValueInSI => _valueInM2;

		/// <returns> Квадратный корень </returns>
		[Pure]
		public Distance Sqrt()
		{
			// Returns a side length: 9 m² gives 3 m.
			return Distance.FromM(Math.Sqrt(_valueInM2));
		}

		/// <returns> Результат вычислений </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Square operator +
			(Square first, Square second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			return FromM2(first._valueInM2 + second._valueInM2);
		}

		/// <returns> Результат вычислений </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Square operator -
			(Square first, Square second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));
			return FromM2(first._valueInM2 - second._valueInM2);
		}

		/// <returns> Результат алгебраического вычисления</returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Square operator *
			(
			double first,
			Square second
			)
		{
			Argument.IsNull(second, nameof(second));

			return FromM2(first * second._valueInM2);
		}

		/// <returns> Результат алгебраического вычисления</returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Square operator *
			(
			Square first,
			double second
			)
		{
			Argument.IsNull(first, nameof(first));

			// ReSharper disable once RedundantArgumentNameForLiteralExpression
			return second * first;
		}

		/// <returns> Результат алгебраического вычисления</returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Square operator *
			(
			Square first,
			SafetyFactor second
			)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			// Scales the area by the multiplier, so 2 m² with a factor of 1.5 gives 3 m².
			return FromM2(first._valueInM2 * second.GetValueInParts().Value);
		}

		/// <returns> Результат алгебраического вычисления</returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Square operator *
			(SafetyFactor first, Square second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			// ReSharper disable once RedundantArgumentNameForLiteralExpression
			return second * first;
		}

		/// <returns> Результат вычислений </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static double operator /
			(Square first, Square second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			return first.ValueInSI / second.ValueInSI;
		}

		/// <returns> Результат вычислений </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Square operator /
			(Square first, double second)
		{
			Argument.IsNull(first, nameof(first));

			// Division is done as multiplication by the reciprocal, so a zero divisor gives
			// infinity and then throws in the constructor.
			return first * (1 / second);
		}

		/// <returns> Результат вычислений </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Coordinate operator /
			(Square first, Coordinate second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			// Area divided by length gives a length as a Coordinate: 6 m² / 2 m gives 3 m.
			return Coordinate.FromM(first._valueInM2 / second.GetValueInM().Value);
		}

		/// <returns> Результат вычислений </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Distance operator /
			(Square first, Distance second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			return Distance.FromM(first._valueInM2 / second.GetValueInM().Value);
		}

		/// <summary>
		/// Равенство объекту другому объекту
		/// </summary>
		/// <param name="square">Сравниваемый объект.</param>
		/// <param name="epsilon">Допустимое отклонение</param>
		public bool Equals(Square square, Square epsilon)
		{
			// Compares in mm² with an inclusive tolerance and returns false instead of throwing
			// when square is null.
			return square != null && Math.Abs(_valueInMm2 - square._valueInMm2) <= epsilon._valueInMm2;
		}

		/// <summary>
		/// Gets the value in m2.
		/// </summary>
		public SquareMeter GetValueInM2()
		{
			return new SquareMeter(_valueInM2);
		}

		/// <summary>
		/// Gets the value in mm2.
		/// </summary>
		public SquareMilliMeter GetValueInMm2()
		{
			return new SquareMilliMeter(_valueInMm2);
		}

		/// <summary>
		/// Gets the value in ft2.
		/// </summary>
		public SquareFeet GetValueInFt2()
		{
			// 92903.04 mm² gives 1 ft².
			return new SquareFeet(_valueInMm2 / Mm2InOneFt2);
		}
	}
}
