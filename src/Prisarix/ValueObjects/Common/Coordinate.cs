using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using Prisarix.Extensions;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ValueObjects.Common
{
	/// <summary>
	/// Результат вычислений, физическая величина - Координата (Coordinate)
	/// </summary>
	/// <remarks>Значения рассчитываются исходя из Международной Системы Единиц измерений (SI).</remarks>
	[Serializable]
	[PublicAPI]
	public sealed class Coordinate : ValueInInternationalSystemOfUnits
	{
		/// <summary>
		/// Values are kept in millimetres, metres and feet at once, all derived from the millimetre
		/// value given to the constructor.
		/// </summary>
		private const int MmInM = 1000;

		/// <summary>
		/// One foot is exactly 304.8 mm, so FromFt(1) stores 304.8 mm, 0.3048 m and 1 ft.
		/// </summary>
		private const double MmInFt = 304.8;

		private readonly double _valueInMm;

		private readonly double _valueInM;

		private readonly double _valueInFt;

		/// <summary>
		/// Объект, содержащий результат вычислений Координаты для класса <see cref="Coordinate" />.
		/// </summary>
		/// <param name="valueInMm">The value in mm.</param>
		private Coordinate(double valueInMm)
		{
			// Coordinates may be negative; only infinity and NaN are rejected, unlike
			// Distance-derived Square, which rejects negatives.
			Argument.IsInfinityOrNaN(valueInMm, nameof(valueInMm));

			_valueInMm = valueInMm;
			_valueInM = valueInMm / MmInM;
			_valueInFt = valueInMm / MmInFt;
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Координаты для класса <see cref="Coordinate" />.
		/// </summary>
		/// <param name="valueInMm">The value in mm.</param>
		public static Coordinate FromMm(double valueInMm)
		{
			return new Coordinate(valueInMm);
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Координаты для класса <see cref="Coordinate" />.
		/// </summary>
		/// <param name="valueInM">The value in SI.</param>
		public static Coordinate FromM(double valueInM)
		{
			// Converts to millimetres first, so FromM(2.5) stores 2500 mm and then derives 2.5 m.
			return new Coordinate(valueInM * MmInM);
		}

		/// <summary>
		/// Объект, содержащий результат вычислений Координаты для класса <see cref="Coordinate" />.
		/// </summary>
		/// <param name="valueInFt">The value in ft.</param>
		public static Coordinate FromFt(double valueInFt)
		{
			return new Coordinate(valueInFt * MmInFt);
		}

		/// <summary>
		/// Get value in SI.
		/// </summary>
		protected internal override double ValueInSI => _valueInM;

		/// <summary>
		/// Алгебраический модуль координаты
		/// </summary>
		[Pure]
		public Distance Abs()
		{
			// Gives a non-negative Distance, so the sign of the coordinate is dropped.
			return Distance.FromMm(Math.Abs(_valueInMm));
		}

		/// <returns> Результат операции</returns>
		[Pure]
		public Distance DistanceTo(Coordinate other)
		{
			Argument.IsNull(other, nameof(other));

			// The distance is symmetric: a.DistanceTo(b) equals b.DistanceTo(a).
			return (this - other).Abs();
		}

		/// <returns> Результат операции</returns>
		[Pure]
		public Square SquareArea() => this * this;

		/// <returns> Результат операции </returns>
		[Pure]
		public int Sign() => Math.Sign(_valueInM);

		/// <returns> Результат вычислений </returns>
		public bool InInterval(Coordinate first, Coordinate second)
		{
			// The bounds may be passed in either order; they are sorted into min and max first.
			double max;
			double min;
			if (first > second)
			{
				max = first.ValueInSI;
				min = second.ValueInSI;
			}
			else
			{
				max = second.ValueInSI;
				min = first.ValueInSI;
			}

			// Besides the closed range, a value within 1e-05 m (0.01 mm) of either bound counts as
			// inside, which absorbs rounding just outside an end.
			return (ValueInSI >= min && ValueInSI <= max) ||
				ValueInSI.EqualsWithEpsilon(min, 1e-05) ||
				ValueInSI.EqualsWithEpsilon(max, 1e-05);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Coordinate operator +
			(Coordinate first, Coordinate second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			return FromM(first._valueInM + second._valueInM);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Coordinate operator -
			(Coordinate first, Coordinate second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			// Subtraction goes through negation and addition, so the result is rebuilt through
			// FromM and validated again.
			return first + -second;
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Операнд</param>
		public static Coordinate operator -(Coordinate first)
		{
			Argument.IsNull(first, nameof(first));
			return FromM(-first._valueInM);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Square operator *
			(Coordinate first, Coordinate second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			// Multiplies metre values, so 2 m × 3 m gives 6 m²; a negative product reaches Square,
			// which rejects negative areas.
			return Square.FromM2(first.ValueInSI * second.ValueInSI);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static double operator /
			(Coordinate first, Coordinate second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			// A plain ratio in SI units; dividing by a zero coordinate gives infinity or NaN
			// rather than an exception here.
			return first.ValueInSI / second.ValueInSI;
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Coordinate operator *
			(Coordinate first, double second)
		{
			Argument.IsNull(first, nameof(first));
			return FromM(first.ValueInSI * second);
		}

		/// <summary>
		/// Операторы
		/// </summary>
		/// <returns> Результат операции</returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Coordinate operator /
			(Coordinate first, double second)
		{
			Argument.IsNull(first, nameof(first));
			// A zero divisor makes the result infinite or NaN, which the constructor then rejects.
			return FromM(first.ValueInSI / second);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Coordinate operator *
			(double first, Coordinate second)
		{
			Argument.IsNull(second, nameof(second));
			return second * first;
		}

		/// <summary>
		/// Признак ненулевой координаты
		/// </summary>
		public bool IsNotZero => !IsZero();

		/// <summary>
		/// Сравнитьна равенство
		/// </summary>
		/// <param name="coordinate">Сравниваемая координата.</param>
		/// <param name="epsilon">Допустимое отклонение</param>
		public bool Equals(Coordinate coordinate, Distance epsilon)
		{
			Argument.IsNull(coordinate, nameof(coordinate));
			Argument.IsNull(epsilon, nameof(epsilon));

			// Tolerance is a Distance compared against the absolute gap, so an epsilon of 1 mm
			// accepts coordinates up to 1 mm apart.
			return (this - coordinate).Abs() <= epsilon;
		}

		/// <summary>
		/// Gets the value in m.
		/// </summary>
		public Meter GetValueInM()
		{
			return new Meter(_valueInM);
		}

		/// <summary>
		/// Gets the value in mm.
		/// </summary>
		public MilliMeter GetValueInMm()
		{
			return new MilliMeter(_valueInMm);
		}

		/// <summary>
		/// Gets the value in ft.
		/// </summary>
		public Foot GetValueInFt()
		{
			return new Foot(_valueInFt);
		}

		/// <summary>
		/// Ноль.
		/// </summary>
		public static Coordinate Zero { get; } = new Coordinate(0.0);
	}
}
