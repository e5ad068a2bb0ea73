using System;

namespace Prisarix.Common.ValueObjects.Common;

public sealed partial class LinearWeight
{
	/// <summary>
	/// Exact equality, with no tolerance.
	/// </summary>
	public bool Equals(LinearWeight? other)
	{
		return other is not null && (ReferenceEquals(this, other) || KilogramPerMeter.Equals(other.KilogramPerMeter));
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		return KilogramPerMeter.GetHashCode();
	}

	public static bool operator ==(LinearWeight? left, LinearWeight? right)
	{
		return left is null ? right is null : left.Equals(right);
	}

	public static bool operator !=(LinearWeight? left, LinearWeight? right)
	{
		return !(left == right);
	}

	/// <summary>
	/// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="other"/> is null.</exception>
	public bool Equals(LinearWeight other, LinearWeightEpsilon epsilon)
	{
		if (other is null)
		{
			throw new ArgumentNullException(nameof(other));
		}

		return KilogramPerMeter.Equals(other.KilogramPerMeter, epsilon.Value);
	}
}
