using System;

namespace Prisarix.Common.ValueObjects.Common;

public sealed partial class Length
{
	/// <summary>
	/// Exact equality, with no tolerance.
	/// </summary>
	public bool Equals(Length? other)
	{
		return other is not null && (ReferenceEquals(this, other) || Meter.Equals(other.Meter));
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		return Meter.GetHashCode();
	}

	public static bool operator ==(Length? left, Length? right)
	{
		return left is null ? right is null : left.Equals(right);
	}

	public static bool operator !=(Length? left, Length? right)
	{
		return !(left == right);
	}

	/// <summary>
	/// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="other"/> is null.</exception>
	public bool Equals(Length other, LengthEpsilon epsilon)
	{
		if (other is null)
		{
			throw new ArgumentNullException(nameof(other));
		}

		return Meter.Equals(other.Meter, epsilon.Value);
	}
}
