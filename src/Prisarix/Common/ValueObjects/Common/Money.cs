/*
 * Represents a non-negative amount of money by wrapping a ConventionalUnits value. The internal
 * constructor is the single check point: TryCreate reports a failure, and CreateOrThrow lets the
 * constructor throw. Operators whose result can be negative, or can be scaled by any factor,
 * return bare ConventionalUnits. Adding two Money values or scaling by a NonNegativeScalar stays
 * in Money. Comparisons and Min/Max work on the wrapped units.
 */
namespace Prisarix.Common.ValueObjects.Common {

	using System;
	using System.Runtime.CompilerServices;
	using Extensions;
	using Prisarix.Extensions;
	using InternationalSystemOfUnits;
	using JetBrains.Annotations;

	/// <remarks>
	/// There is no multiplication between money
	/// </remarks>
	[PublicAPI]
	public readonly partial struct Money : IEquatable<Money> {

		/// <summary>
		/// MinValue and Default below copy Zero, and static field initializers run in textual
		/// order, so Zero must stay declared above them.
		/// </summary>
		public static readonly Money Zero = new Money(ConventionalUnits.Zero);

		public static readonly Money MaxValue = new Money(ConventionalUnits.MaxValue);

		public static readonly Money MinValue = Zero;

		public static readonly Money Default = Zero;

		public readonly ConventionalUnits ConventionalUnits;

		/// <summary>
		/// Rejects any value below zero with ArgumentOutOfRangeException; zero itself is allowed.
		/// </summary>
		internal Money(ConventionalUnits conventionalUnits) {

			if (conventionalUnits < ConventionalUnits.Zero)
				throw new ArgumentOutOfRangeException(nameof(conventionalUnits), conventionalUnits, null);

			ConventionalUnits = conventionalUnits;
		}

		[MustUseReturnValue]
		public static bool TryCreate(ConventionalUnits conventionalUnits, out Money money) {

			// On negative input, money is set to Zero and false is returned instead of throwing.
			if (conventionalUnits < ConventionalUnits.Zero) {
				money = Zero;
				return false;
			}

			money = new Money(conventionalUnits);
			return true;
		}

		[MustUseReturnValue]
		public static Money CreateOrThrow(ConventionalUnits conventionalUnits) => new Money(conventionalUnits);

		/// <summary>
		/// The sum of two non-negative amounts stays in Money, and the constructor still re-checks
		/// it.
		/// </summary>
		public static Money operator +(Money left, Money right)
			=> new Money(left.ConventionalUnits + right.ConventionalUnits);

		/// <summary>
		/// A difference may be negative, so it is returned as ConventionalUnits rather than Money.
		/// </summary>
		public static ConventionalUnits operator -(Money left, Money right)
			=> left.ConventionalUnits - right.ConventionalUnits;

		public static ConventionalUnits operator -(Money money) => -money.ConventionalUnits;

		public static ConventionalUnits operator +(Money money, ConventionalUnits conventionalUnits)
			=> money.ConventionalUnits + conventionalUnits;

		public static ConventionalUnits operator +(ConventionalUnits conventionalUnits, Money money)
			=> conventionalUnits + money.ConventionalUnits;

		public static ConventionalUnits operator -(Money money, ConventionalUnits conventionalUnits)
			=> money.ConventionalUnits - conventionalUnits;

		public static ConventionalUnits operator -(ConventionalUnits conventionalUnits, Money money)
			=> conventionalUnits - money.ConventionalUnits;

		/// <summary>
		/// A double or decimal scale can be negative, so these products leave Money.
		/// </summary>
		public static ConventionalUnits operator *(Money money, double scale) => money.ConventionalUnits * scale;

		public static ConventionalUnits operator *(double scale, Money money) => scale * money.ConventionalUnits;

		public static ConventionalUnits operator *(Money money, decimal scale) => money.ConventionalUnits * scale;

		public static ConventionalUnits operator *(decimal scale, Money money) => scale * money.ConventionalUnits;

		/// <summary>
		/// A NonNegativeScalar keeps the product non-negative, so the result is wrapped back into
		/// Money.
		/// </summary>
		public static Money operator *(Money money, NonNegativeScalar ratio)
			=> new Money(money.ConventionalUnits * (double) ratio);

		public static Money operator *(NonNegativeScalar ratio, Money money)
			=> new Money((double) ratio * money.ConventionalUnits);

		public static ConventionalUnits operator /(Money money, decimal scale) {

			// A divisor that IsZero treats as zero under DecimalExtensions.DefaultEpsilon throws
			// DivideByZeroException.
			if (scale.IsZero(DecimalExtensions.DefaultEpsilon))
				throw new DivideByZeroException(nameof(scale));

			return money.ConventionalUnits / scale;
		}

		public static ConventionalUnits operator /(Money money, double scale) {

			// A divisor that IsZero treats as zero under a tolerance of 1e-05 throws, not only an
			// exact 0.
			if (scale.IsZero(1e-05))
				throw new DivideByZeroException(nameof(scale));

			return money.ConventionalUnits / scale;
		}

		/// <summary>
		/// The ratio of two amounts has no unit and is returned as decimal. Only a divisor equal to
		/// Zero under the typed Equals throws.
		/// </summary>
		public static decimal operator /(Money left, Money right) {

			if (right.Equals(Zero))
				throw new DivideByZeroException(nameof(right));

			return left.ConventionalUnits / right.ConventionalUnits;
		}

		public static bool operator >(Money left, Money right) => left.ConventionalUnits > right.ConventionalUnits;

		public static bool operator <(Money left, Money right) => left.ConventionalUnits < right.ConventionalUnits;

		public static bool operator >=(Money left, Money right) => left.ConventionalUnits >= right.ConventionalUnits;

		public static bool operator <=(Money left, Money right) => left.ConventionalUnits <= right.ConventionalUnits;

		public override bool Equals(object obj) => obj is Money money && Equals(money);

		/// <summary>
		/// When the two amounts are equal, Max returns right.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		[Pure]
		public static Money Max(Money left, Money right)
			=> left.ConventionalUnits > right.ConventionalUnits ? left : right;

		/// <summary>
		/// When the two amounts are equal, Min also returns right.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		[Pure]
		public static Money Min(Money left, Money right)
			=> left.ConventionalUnits < right.ConventionalUnits ? left : right;

	}

}
