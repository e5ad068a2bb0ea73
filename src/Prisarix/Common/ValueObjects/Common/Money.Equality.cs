/*
 * Compares and hashes Money through its ConventionalUnits member alone, so two values are equal
 * exactly when those members are; the operators only forward to Equals.
 */
using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct Money
{
	/// <summary>
	/// Exact equality, with no tolerance.
	/// </summary>
	public bool Equals(Money other)
	{
		return ConventionalUnits.Equals(other.ConventionalUnits);
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		return ConventionalUnits.GetHashCode();
	}

	public static bool operator ==(Money left, Money right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(Money left, Money right)
	{
		return !(left == right);
	}
}
