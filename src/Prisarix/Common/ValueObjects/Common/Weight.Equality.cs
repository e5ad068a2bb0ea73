using System;

namespace Prisarix.Common.ValueObjects.Common;

public sealed partial class Weight
{
	/// <summary>
	/// Exact equality, with no tolerance.
	/// </summary>
	public bool Equals(Weight? other)
	{
		return other is not null && (ReferenceEquals(this, other) || Kilogram.Equals(other.Kilogram));
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		return Kilogram.GetHashCode();
	}

	public static bool operator ==(Weight? left, Weight? right)
	{
		return left is null ? right is null : left.Equals(right);
	}

	public static bool operator !=(Weight? left, Weight? right)
	{
		return !(left == right);
	}

	/// <summary>
	/// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="other"/> is null.</exception>
	public bool Equals(Weight other, WeightEpsilon epsilon)
	{
		if (other is null)
		{
			throw new ArgumentNullException(nameof(other));
		}

		return Kilogram.Equals(other.Kilogram, epsilon.Value);
	}
}
