/*
 * Models a strictly positive weight per meter as an immutable class over a KilogramPerMeter value,
 * built like Length, with a floor of twice KilogramPerMeter.Epsilon enforced by the internal
 * constructor. Sums stay LinearWeight, and ratios come back as NonNegativeScalar. Differences,
 * negation and scaling by a double return a bare KilogramPerMeter. Multiplying by a Length gives a
 * Weight, while multiplying by a Distance gives a plain Kilogram.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

[PublicAPI]
public sealed partial class LinearWeight : IEquatable<LinearWeight>
{
	public readonly KilogramPerMeter KilogramPerMeter;
	public static readonly LinearWeightEpsilon Epsilon = new LinearWeightEpsilon(KilogramPerMeter.Epsilon);
	public static readonly LinearWeight MaxValue = new(KilogramPerMeter.MaxValue);
	/// <summary>
	/// Floor that keeps zero out; it must stay declared before MinValue and Default because static
	/// initializers run in textual order and the constructor reads it.
	/// </summary>
	private static readonly KilogramPerMeter MinKilogramPerMeterValue = KilogramPerMeter.Epsilon * 2;
	public static readonly LinearWeight MinValue = new(MinKilogramPerMeterValue);
	/// <summary>
	/// The default is 1 kg/m.
	/// </summary>
	public static readonly LinearWeight Default = new(ValueObjectsAccess.KilogramPerMeter.FromKilogramPerMeter(1));

	/// <summary>
	/// Throws ArgumentOutOfRangeException below the floor, which is compared with zero tolerance.
	/// </summary>
	internal LinearWeight(KilogramPerMeter kilogramPerMeter)
	{
		if (kilogramPerMeter.LessThan(MinKilogramPerMeterValue, KilogramPerMeter.Zero))
		{
			throw new ArgumentOutOfRangeException(nameof(kilogramPerMeter), kilogramPerMeter, null);
		}

		KilogramPerMeter = kilogramPerMeter;
	}

	/// <summary>
	/// On failure sets linearWeight to default, which for this class is null, and returns false.
	/// </summary>
	[MustUseReturnValue]
	public static bool TryCreate(KilogramPerMeter kilogramPerMeter, [MaybeNullWhen(false)] out LinearWeight linearWeight)
	{
		if (kilogramPerMeter.LessThan(MinKilogramPerMeterValue, KilogramPerMeter.Zero))
		{
			linearWeight = default;
			return false;
		}

		linearWeight = new LinearWeight(kilogramPerMeter);
		return true;
	}
	
	[MustUseReturnValue]
	public static LinearWeight CreateOrThrow(KilogramPerMeter kilogramPerMeter)
	{
		return new LinearWeight(kilogramPerMeter);
	}

	/// <summary>
	/// The sum of two valid values is checked again by the constructor.
	/// </summary>
	public static LinearWeight operator +(LinearWeight left, LinearWeight right)
	{
		Guard.ThrowIf.Argument.IsNull(left);
		Guard.ThrowIf.Argument.IsNull(right);

		return new LinearWeight(left.KilogramPerMeter + right.KilogramPerMeter);
	}

	/// <summary>
	/// Returns KilogramPerMeter because, e.g., 2 kg/m − 3 kg/m = −1 kg/m is not a valid
	/// LinearWeight.
	/// </summary>
	public static KilogramPerMeter operator -(LinearWeight left, LinearWeight right)
	{
		Guard.ThrowIf.Argument.IsNull(left);
		Guard.ThrowIf.Argument.IsNull(right);

		return left.KilogramPerMeter - right.KilogramPerMeter;
	}

	public static KilogramPerMeter operator -(LinearWeight linearWeight)
	{
		Guard.ThrowIf.Argument.IsNull(linearWeight);

		return -linearWeight.KilogramPerMeter;
	}

	public static KilogramPerMeter operator +(LinearWeight linearWeight, KilogramPerMeter kilogramPerMeter)
	{
		Guard.ThrowIf.Argument.IsNull(linearWeight);

		return linearWeight.KilogramPerMeter + kilogramPerMeter;
	}

	public static KilogramPerMeter operator +(KilogramPerMeter kilogramPerMeter, LinearWeight linearWeight)
	{
		Guard.ThrowIf.Argument.IsNull(linearWeight);

		return kilogramPerMeter + linearWeight.KilogramPerMeter;
	}

	public static KilogramPerMeter operator -(LinearWeight linearWeight, KilogramPerMeter kilogramPerMeter)
	{
		Guard.ThrowIf.Argument.IsNull(linearWeight);

		return linearWeight.KilogramPerMeter - kilogramPerMeter;
	}

	public static KilogramPerMeter operator -(KilogramPerMeter kilogramPerMeter, LinearWeight linearWeight)
	{
		Guard.ThrowIf.Argument.IsNull(linearWeight);

		return kilogramPerMeter - linearWeight.KilogramPerMeter;
	}

	/// <summary>
	/// The double may be negative, so the product stays a bare KilogramPerMeter.
	/// </summary>
	public static KilogramPerMeter operator *(LinearWeight linearWeight, double scale)
	{
		Guard.ThrowIf.Argument.IsNull(linearWeight);

		return linearWeight.KilogramPerMeter * scale;
	}

	public static KilogramPerMeter operator *(double scale, LinearWeight linearWeight)
	{
		Guard.ThrowIf.Argument.IsNull(linearWeight);

		return scale * linearWeight.KilogramPerMeter;
	}

	/// <summary>
	/// Rejects any scale that IsZero treats as zero under a 1e-5 tolerance before dividing.
	/// </summary>
	public static KilogramPerMeter operator /(LinearWeight linearWeight, double scale)
	{
		Guard.ThrowIf.Argument.IsNull(linearWeight);

		if (scale.IsZero(1e-5))
		{
			throw new DivideByZeroException(nameof(scale));
		}
		
		return linearWeight.KilogramPerMeter / scale;
	}

	/// <summary>
	/// The divisor is a valid LinearWeight and so above zero; 6 kg/m over 2 kg/m gives 3.
	/// </summary>
	public static NonNegativeScalar operator /(LinearWeight left, LinearWeight right)
	{
		Guard.ThrowIf.Argument.IsNull(right);
		Guard.ThrowIf.Argument.IsNull(left);

		return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.KilogramPerMeter / right.KilogramPerMeter);
	}
	
	/// <summary>
	/// Weight of a given length: 2 kg/m × 3 m gives a Weight of 6 kg.
	/// </summary>
	public static Weight operator *(LinearWeight linearWeight, Length length)
	{
		Guard.ThrowIf.Argument.IsNull(linearWeight);
		Guard.ThrowIf.Argument.IsNull(length);

		return new Weight(linearWeight.KilogramPerMeter * length.Meter);
	}
	
	public static Weight operator *(Length length, LinearWeight linearWeight)
	{
		Guard.ThrowIf.Argument.IsNull(length);
		Guard.ThrowIf.Argument.IsNull(linearWeight);

		return new Weight(length.Meter * linearWeight.KilogramPerMeter);
	}

	/// <summary>
	/// Returns a plain Kilogram rather than a Weight; with a Distance of zero the product is 0 kg.
	/// </summary>
	public static Kilogram operator *(LinearWeight linearWeight, Distance distance)
	{
		Guard.ThrowIf.Argument.IsNull(linearWeight);
		Guard.ThrowIf.Argument.IsNull(distance);

		return linearWeight.KilogramPerMeter * distance.Meter;
	}
	
	public static Kilogram operator *(Distance distance, LinearWeight linearWeight)
	{
		Guard.ThrowIf.Argument.IsNull(distance);
		Guard.ThrowIf.Argument.IsNull(linearWeight);

		return distance.Meter * linearWeight.KilogramPerMeter;
	}
	
	/// <summary>
	/// Returns true at once for the same reference, then defers to the typed Equals for any other
	/// LinearWeight.
	/// </summary>
	public override bool Equals(object? obj)
	{
		if (ReferenceEquals(this, obj))
		{
			return true;
		}

		return obj is LinearWeight linearWeight &&
		       Equals(linearWeight);
	}
}
