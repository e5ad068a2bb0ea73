using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct Pressure
{
	/// <summary>
	/// Exact equality, with no tolerance.
	/// </summary>
	public bool Equals(Pressure other)
	{
		return Pascal.Equals(other.Pascal);
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		return Pascal.GetHashCode();
	}

	/// <summary>
	/// Equality within <paramref name="epsilon"/>, inclusive: a difference equal to the tolerance still counts as equal.
	/// </summary>
	public bool Equals(Pressure other, Pressure epsilon)
	{
		return Pascal.Equals(other.Pascal, epsilon.Pascal);
	}
}
