/*
 * Wraps an int identifier for a space item. GetId exposes the raw value, and both equality and the
 * hash code use that value, so default(SpaceItemId) equals an id built from 0.
 */
namespace Prisarix.CAE.Db.Space;

public readonly struct SpaceItemId : System.IEquatable<SpaceItemId>
{
	private readonly int _spaceItemId;

	internal SpaceItemId(int spaceItemId)
	{
		_spaceItemId = spaceItemId;
	}

	public int GetId()
	{
		return _spaceItemId;
	}

	public bool Equals(SpaceItemId other)
	{
		return _spaceItemId == other._spaceItemId;
	}

	public override bool Equals(object? obj)
	{
		return obj is SpaceItemId itemId && Equals(itemId);
	}

	public override int GetHashCode()
	{
		return _spaceItemId;
	}
}
