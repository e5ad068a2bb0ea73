/*
 * Wraps a non-negative Pascal value as a pressure, with the internal constructor as the single
 * validation point behind TryCreate and CreateOrThrow. Results that could go negative, or that are
 * scaled by any double, come back as plain Pascal. Sums and NonNegativeScalar products stay
 * Pressure. Dividing by another pressure yields a NonNegativeScalar, and dividing by a Length
 * yields a PressurePerUnit.
 */
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common {

	using System;
	using Extensions;
	using HVAC;
	using InternationalSystemOfUnits;
	using JetBrains.Annotations;
	using NonNegativeScalarAccess = InternationalSystemOfUnits.Access.ValueObjectsAccess.NonNegativeScalar;

	[PublicAPI]
	public readonly partial struct Pressure : IEquatable<Pressure> {

		/// <summary>
		/// MinValue and Default copy Zero, and static initializers run in textual order, so Zero
		/// must stay first.
		/// </summary>
		public static readonly Pressure Zero = new Pressure(Pascal.Zero);

		/// <summary>
		/// Serves as the tolerance for the zero-divisor check in pressure-by-pressure division.
		/// </summary>
		public static readonly Pressure Epsilon = new Pressure(Pascal.Epsilon);

		public static readonly Pressure MaxValue = new Pressure(Pascal.MaxValue);

		public static readonly Pressure MinValue = Zero;

		public static readonly Pressure Default = Zero;

		public readonly Pascal Pascal;

		internal Pressure(Pascal pascal) {

			// With tolerance Pascal.Zero this acts as a strict below-zero test, so zero is
			// accepted.
			if (pascal.LessThan(Pascal.Zero, Pascal.Zero))
				throw new ArgumentOutOfRangeException(nameof(pascal), pascal, null);

			Pascal = pascal;
		}

		[MustUseReturnValue]
		public static bool TryCreate(Pascal pascal, out Pressure pressure) {

			// On failure, pressure is set to MinValue, which equals Zero.
			if (pascal.LessThan(Pascal.Zero, Pascal.Zero)) {
				pressure = MinValue;
				return false;
			}

			pressure = new Pressure(pascal);
			return true;
		}

		[MustUseReturnValue]
		public static Pressure CreateOrThrow(Pascal pascal) => new Pressure(pascal);

		public static Pressure operator +(Pressure left, Pressure right) => new Pressure(left.Pascal + right.Pascal);

		public static Pascal operator -(Pressure left, Pressure right) => left.Pascal - right.Pascal;

		public static Pascal operator -(Pressure pressure) => -pressure.Pascal;

		public static Pascal operator +(Pressure pressure, Pascal pascal) => pressure.Pascal + pascal;

		public static Pascal operator +(Pascal pascal, Pressure pressure) => pascal + pressure.Pascal;

		public static Pascal operator -(Pressure pressure, Pascal pascal) => pressure.Pascal - pascal;

		public static Pascal operator -(Pascal pascal, Pressure pressure) => pascal - pressure.Pascal;

		/// <summary>
		/// A double scale can be negative, so these products return Pascal.
		/// </summary>
		public static Pascal operator *(Pressure pressure, double scale) => pressure.Pascal * scale;

		public static Pascal operator *(double scale, Pressure pressure) => scale * pressure.Pascal;

		public static Pressure operator *(Pressure pressure, NonNegativeScalar ratio)
			=> new Pressure(pressure.Pascal * (double) ratio);

		public static Pressure operator *(NonNegativeScalar ratio, Pressure pressure)
			=> new Pressure((double) ratio * pressure.Pascal);

		public static Pascal operator /(Pressure pressure, double scale) {

			// A divisor that IsZero treats as zero under a tolerance of 1e-05 throws.
			if (scale.IsZero(1e-05))
				throw new DivideByZeroException(nameof(scale));

			return pressure.Pascal / scale;
		}

		public static NonNegativeScalar operator /(Pressure left, Pressure right) {

			// Divisors within Epsilon of Zero throw. The quotient of two non-negative pressures
			// then goes through CreateOrThrow to become a NonNegativeScalar.
			if (right.Equals(Zero, Epsilon))
				throw new DivideByZeroException(nameof(right));

			return NonNegativeScalarAccess.CreateOrThrow(left.Pascal / right.Pascal);
		}

		public static PressurePerUnit operator /(Pressure pressure, Length length) {

			// Throws on a null length; the quotient is pascals per meter of length.
			Guard.ThrowIf.Argument.IsNull(length, nameof(length));

			return new PressurePerUnit(pressure.Pascal / length.Meter);
		}

		public override bool Equals(object obj) => obj is Pressure pressure && Equals(pressure);

		/// <summary>
		/// == and != use the exact typed Equals, not the Epsilon tolerance.
		/// </summary>
		public static bool operator ==(Pressure left, Pressure right) => left.Equals(right);

		public static bool operator !=(Pressure left, Pressure right) => !(left == right);

	}

}
