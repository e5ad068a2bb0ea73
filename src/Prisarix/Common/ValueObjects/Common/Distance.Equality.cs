using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct Distance
{
	/// <summary>
	/// Exact equality, with no tolerance.
	/// </summary>
	public bool Equals(Distance other)
	{
		return Meter.Equals(other.Meter);
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		return Meter.GetHashCode();
	}

	public static bool operator ==(Distance left, Distance right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(Distance left, Distance right)
	{
		return !(left == right);
	}

	/// <summary>
	/// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
	/// </summary>
	public bool Equals(Distance other, Distance epsilon)
	{
		return Meter.Equals(other.Meter, epsilon.Meter);
	}
}
