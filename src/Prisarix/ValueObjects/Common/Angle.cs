using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using Prisarix.Extensions;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ValueObjects.Common
{
	/// <summary>
	/// Результат вычислений, физическая величина - Угол (Angle)
	/// </summary>
	/// <remarks>Значения рассчитываются исходя из Международной Системы Единиц измерений (SI).</remarks>
	[Serializable]
	[PublicAPI]
	public sealed class Angle : ValueInInternationalSystemOfUnits
	{
		/// <summary>
		/// Stored only in radians; degrees are derived on read, so FromDegrees(180) then
		/// GetValueInDegrees() gives 180 back up to floating-point rounding.
		/// </summary>
		private readonly double _valueInRadians;
		/// <summary>
		/// Equals π / 180, so 90 degrees becomes about 1.5708 radians.
		/// </summary>
		private const double RadiansInDegree = 0.017453292519943295;

		/// <summary>
		/// Объект, содержащий результат вычислений угла для класса <see cref="Angle" />.
		/// </summary>
		/// <param name="radians">The radians.</param>
		private Angle(double radians)
		{
			// Every factory and operator goes through this constructor, so an infinite or NaN
			// result of any arithmetic throws here instead of being stored.
			Argument.IsInfinityOrNaN(radians, nameof(radians));

			_valueInRadians = radians;
		}

		/// <summary>
		/// Объект, содержащий результат вычислений угла для класса <see cref="Angle" />.
		/// </summary>
		/// <param name="radians">The radians.</param>
		public static Angle FromRadians(double radians)
		{
			return new Angle(radians);
		}

		/// <summary>
		/// Объект, содержащий результат вычислений угла для класса <see cref="Angle" />.
		/// </summary>
		/// <param name="degrees">The degrees.</param>
		public static Angle FromDegrees(double degrees)
		{
			// Scaling to radians happens before validation, so a finite but huge degree value that
			// overflows to infinity is rejected as well.
			return new Angle(degrees * RadiansInDegree);
		}

		/// <summary>
		/// Get value in SI.
		/// </summary>
		protected internal override double ValueInSI => _valueInRadians;

		/// <summary>
		/// Синус
		/// </summary>
		/// <value>Синус</value>
		public double Sin => Math.Sin(_valueInRadians);

		/// <summary>
		/// Косинус
		/// </summary>
		/// <value>Косинус</value>
		public double Cos => Math.Cos(_valueInRadians);

		/// <summary>
		/// Знак
		/// </summary>
		/// <value>Знак</value>
		public int Sign => Math.Sign(_valueInRadians);

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Angle operator +
			(Angle first, Angle second)
		{
			// Both operands are checked before the field access below, which would otherwise throw
			// a NullReferenceException.
			Argument.IsNull(second, nameof(second));
			Argument.IsNull(first, nameof(first));

			return FromRadians(first._valueInRadians + second._valueInRadians);
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Angle operator -
			(Angle first, Angle second)
		{
			Argument.IsNull(second, nameof(second));
			Argument.IsNull(first, nameof(first));
			return FromRadians(first._valueInRadians - second._valueInRadians);
		}

		/// <returns> Результат операции </returns>
		/// <param name="angle">Операнд</param>
		public static Angle operator -(Angle angle)
		{
			Argument.IsNull(angle, nameof(angle));
			return FromRadians(-angle._valueInRadians);
		}

		/// <returns> Результат операции </returns>
		/// <param name="scale">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Angle operator *
			(double scale, Angle second)
		{
			Argument.IsNull(second, nameof(second));
			return FromRadians(scale * second._valueInRadians);
		}

		/// <returns> Результат операции </returns>
		/// <param name="second">Первый операнд</param>
		/// <param name="scale">Второй операнд</param>
		public static Angle operator *
			(Angle second, double scale)
		{
			Argument.IsNull(second, nameof(second));
			// Delegates to the scale-first overload so both operand orders share one
			// implementation.
			return scale * second;
		}

		/// <summary>
		/// Equalses the specified angle.
		/// </summary>
		/// <param name="angle">The angle.</param>
		/// <param name="epsilon">The epsilon.</param>
		public bool Equals(Angle angle, Angle epsilon)
		{
			Argument.IsNull(epsilon, nameof(epsilon));
			Argument.IsNull(angle, nameof(angle));

			// The tolerance is itself an Angle and is compared in radians, so an epsilon built
			// with FromDegrees(1) allows about 0.01745 radians.
			return _valueInRadians.EqualsWithEpsilon(angle._valueInRadians, epsilon._valueInRadians);
		}

		/// <summary>
		/// Gets the value in radians.
		/// </summary>
		public Radian GetValueInRadians()
		{
			return new Radian(_valueInRadians);
		}

		/// <summary>
		/// Gets the value in degrees.
		/// </summary>
		public Degree GetValueInDegrees()
		{
			// Dividing by radians-per-degree turns Pi back into 180.
			return new Degree(_valueInRadians / RadiansInDegree);
		}

		/// <summary>
		/// Ноль.
		/// </summary>
		public static Angle Zero { get; } = FromRadians(0.0);

		/// <summary>
		/// Gets the pi / 2.
		/// </summary>
		/// <value>
		/// The pi / 2.
		/// </value>
		public static Angle HalfPi { get; } = FromRadians(Math.PI / 2);

		/// <summary>
		/// Gets the pi / 4.
		/// </summary>
		/// <value>
		/// The pi / 4.
		/// </value>
		public static Angle QuarterPi { get; } = FromRadians(Math.PI / 4);

		/// <summary>
		/// Gets the Pi (π) value.
		/// </summary>
		/// <value>
		/// The pi value.
		/// </value>
		public static Angle Pi { get; } = FromRadians(Math.PI);

		/// <summary>
		/// Gets the 3/2 Pi (π) value.
		/// </summary>
		/// <value>
		/// The 3/2 Pi value.
		/// </value>
		public static Angle PiAndHalf { get; } = FromRadians(Math.PI * 3 / 2);

		/// <summary>
		/// Gets the 2 pi value.
		/// </summary>
		/// <value>
		/// The 2 pi value.
		/// </value>
		public static Angle TwoPi { get; } = FromRadians(Math.PI * 2);

		/// <summary>
		/// Gets the half of the angle.
		/// </summary>
		public Angle GetHalfAngle() { return new Angle(_valueInRadians / 2); }
	}
}
