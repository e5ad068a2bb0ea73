/*
 * Compares X, Y and Z exactly and hashes the same three members, so a difference of one rounding
 * step in any coordinate makes two positions unequal.
 */
using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct Position3D
{
	/// <summary>
	/// Exact equality, with no tolerance.
	/// </summary>
	public bool Equals(Position3D other)
	{
		return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		return HashCode.Combine(X, Y, Z);
	}

	public static bool operator ==(Position3D left, Position3D right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(Position3D left, Position3D right)
	{
		return !(left == right);
	}
}
