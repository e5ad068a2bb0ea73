/*
 * Compares X and Y exactly through their own Equals, and the hash combines the same two members,
 * so positions that are equal get the same hash.
 */
using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct Position2D
{
	/// <summary>
	/// Exact equality, with no tolerance.
	/// </summary>
	public bool Equals(Position2D other)
	{
		return X.Equals(other.X) && Y.Equals(other.Y);
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		return HashCode.Combine(X, Y);
	}

	public static bool operator ==(Position2D left, Position2D right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(Position2D left, Position2D right)
	{
		return !(left == right);
	}
}
