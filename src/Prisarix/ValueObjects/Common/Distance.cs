using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using Prisarix.Extensions;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ValueObjects.Common
{
	/// <summary>
	/// Результат вычислений, физическая величина - Расстояние (Distance)
	/// </summary>
	/// <remarks>Значения рассчитываются исходя из Международной Системы Единиц измерений (SI).</remarks>
	[Serializable]
	[PublicAPI]
	public sealed class Distance : ValueInInternationalSystemOfUnits
	{
		private const int MmInM = 1000;

		/// <summary>
		/// Feet are converted through millimetres, 1 ft = 304.8 mm = 0.3048 m.
		/// </summary>
		private const double MmInFt = 304.8;

		/// <summary>
		/// Количество метров в 1 футе
		/// </summary>
		private const double MInFt = 0.3048;

		/// <summary>
		/// Количество метров в 1 километре
		/// </summary>
		private const int MInkM = 1000;

		/// <summary>
		/// Количество метров в 1 дюйме
		/// </summary>
		private const double MInInch = 0.0254;

		/// <summary>
		/// Количество пунктов в 1 метре
		/// </summary>
		private const double PunktInM = 2834.645751953125;

		/// <summary>
		/// Количество дм в 1 м
		/// </summary>
		private const int DmInM = 10;

		/// <summary>
		/// Количество см в 1 м
		/// </summary>
		private const int CmInM = 100;

		/// <summary>
		/// The only stored value; every other unit is derived from metres on each read.
		/// </summary>
		private readonly double _valueInM;

		/// <returns>
		/// Объект, содержащий результат вычислений Расстояния для класса
		/// <see cref="Distance" />
		/// .
		/// </returns>
		/// <param name="valueInM">Свойство <see cref="_valueInM" /></param>
		private Distance(double valueInM)
		{
			// Negative distances are allowed here; only infinity and NaN are rejected.
			Argument.IsInfinityOrNaN(valueInM, nameof(valueInM));

			_valueInM = valueInM;
		}

		/// <returns>
		/// Объект, содержащий результат вычислений Расстояния для класса
		/// <see cref="Distance" />
		/// .
		/// </returns>
		/// <param name="valueInMm">Свойство <see cref="_valueInM" /></param>
		public static Distance FromMm(double valueInMm)
		{
			// 1500 mm becomes 1.5 m.
			return FromM(valueInMm / MmInM);
		}

		/// <returns>
		/// Объект, содержащий результат вычислений Расстояния для класса
		/// <see cref="Distance" />
		/// .
		/// </returns>
		/// <param name="valueInDm">Свойство <see cref="_valueInM" /></param>
		public static Distance FromDm(double valueInDm)
		{
			return FromM(valueInDm / DmInM);
		}

		/// <returns>
		/// Объект, содержащий результат вычислений Расстояния для класса
		/// <see cref="Distance" />
		/// .
		/// </returns>
		/// <param name="valueInSm">Свойство <see cref="_valueInM" /></param>
		public static Distance FromCm(double valueInSm)
		{
			return FromM(valueInSm / CmInM);
		}

		/// <returns>
		/// Объект, содержащий результат вычислений Расстояния для класса
		/// <see cref="Distance" />
		/// .
		/// </returns>
		/// <param name="valueInM">Свойство <see cref="_valueInM" /></param>
		public static Distance FromM(double valueInM)
		{
			return new Distance(valueInM);
		}

		/// <returns>
		/// Объект, содержащий результат вычислений Расстояния для класса
		/// <see cref="Distance" />
		/// .
		/// </returns>
		/// <param name="valueInFt">Свойство <see cref="_valueInM" /></param>
		public static Distance FromFt(double valueInFt)
		{
			// Goes feet → millimetres → metres, so FromFt(10) gives 3048 mm and then 3.048 m.
			return FromMm(valueInFt * MmInFt);
		}

		/// <returns>
		/// Объект, содержащий результат вычислений Расстояния для класса
		/// <see cref="Distance" />
		/// .
		/// </returns>
		/// <param name="valueInInch">Свойство <see cref="_valueInM" /></param>
		public static Distance FromInch(double valueInInch)
		{
			// One inch is 0.0254 m, so FromInch(100) gives 2.54 m.
			return FromM(valueInInch * MInInch);
		}

		/// <returns>
		/// Объект, содержащий результат вычислений Расстояния для класса
		/// <see cref="Distance" />
		/// .
		/// </returns>
		/// <param name="valueInPunkt">Свойство <see cref="_valueInM" /></param>
		public static Distance FromPunkt(double valueInPunkt)
		{
			return FromM(valueInPunkt / PunktInM);
		}

		/// <summary>
		/// Get value in SI.
		/// </summary>
		protected internal override double ValueInSI => _valueInM;

		/// <returns> Абсолютная командная разница между двумя экземплярами </returns>
		/// <param name="other">Экземпляр</param>
		[Pure]
		public Distance Difference(Distance other)
		{
			// Always returns the non-negative gap between the two; equal values give Zero.
			return this > other ? this - other : other - this;
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Distance operator +
			(Distance first, Distance second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			return FromM(first._valueInM + second._valueInM);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Distance operator -
			(Distance first, Distance second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));
			return FromM(first._valueInM - second._valueInM);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Square operator *
			(Distance first, Distance second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			return Square.FromM2(first._valueInM * second._valueInM);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Distance operator *
			(Distance first, double second)
		{
			Argument.IsNull(first, nameof(first));
			// Builds through the constructor, so a product that overflows to infinity throws.
			return new Distance(first._valueInM * second);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Distance operator *
			(double first, Distance second)
		{
			Argument.IsNull(second, nameof(second));
			//ReSharper disable once RedundantArgumentNameForLiteralExpression
			return second * first;
		}

		/// <returns> Результат вычислений </returns>
		/// <param name="distance">Свойство _valueInM</param>
		// ReSharper disable once ParameterHidesMember
		public static Distance operator /
			(Distance distance, double factor)
		{
			Argument.IsNull(distance, nameof(distance));
			return FromM(distance._valueInM / factor);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static double operator /
			(Distance first, Distance second)
		{
			Argument.IsNull(first, nameof(first));
			Argument.IsNull(second, nameof(second));

			// A dimensionless ratio; 3 m / 1.5 m gives 2.
			return first.ValueInSI / second.ValueInSI;
		}

		/// <param name="distance">Свойство _valueInM </param>
		public static implicit operator Coordinate(Distance distance)
		{
			Argument.IsNull(distance, nameof(distance));
			// A Distance widens to a Coordinate with the same metre value, so a negative Distance
			// stays negative.
			return Coordinate.FromM(distance.ValueInSI);
		}

		/// <summary>
		/// Равенство объекта
		/// </summary>
		/// <param name="distance">Сравниваемый объект.</param>
		/// <param name="epsilon">Допустимое отклонение</param>
		public bool Equals(Distance distance, Distance epsilon)
		{
			Argument.IsNull(distance, nameof(distance));
			Argument.IsNull(epsilon, nameof(epsilon));

			// Tolerance is inclusive: a gap equal to epsilon still counts as equal.
			return Difference(distance) <= epsilon;
		}

		/// <summary>
		/// Gets the value in inch.
		/// </summary>
		public Inch GetValueInInch()
		{
			return new Inch(_valueInM / MInInch);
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
			return new MilliMeter(_valueInM * 1000);
		}

		/// <summary>
		/// Gets the value in cm.
		/// </summary>
		public CentiMeter GetValueInCm()
		{
			return new CentiMeter(_valueInM * 100);
		}

		/// <summary>
		/// Gets the value in dm.
		/// </summary>
		public DeciMeter GetValueInDm()
		{
			return new DeciMeter(_valueInM * 10);
		}

		/// <summary>
		/// Gets the value in ft.
		/// </summary>
		public Foot GetValueInFt()
		{
			return new Foot(_valueInM / MInFt);
		}

		/// <summary>
		/// Gets the value in kM.
		/// </summary>
		public KiloMeter GetValueInkM()
		{
			return new KiloMeter(_valueInM / MInkM);
		}

		/// <summary>
		/// Gets the value in punkt.
		/// </summary>
		public Punkt GetValueInPunkt()
		{
			return new Punkt(_valueInM * PunktInM);
		}

		/// <returns>Значение по модулю</returns>
		public Distance Abs()
		{
			// Unlike Coordinate.Abs, the result stays a Distance.
			return new Distance(Math.Abs(_valueInM));
		}
		public static readonly Distance Zero = FromM(0);
	}
}
