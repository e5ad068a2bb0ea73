/*
 * An opaque space identifier whose equality and hashing compare only the wrapped int. Only code in
 * this assembly can build one with a chosen value.
 */
namespace Prisarix.CAE.Db.Space;

public readonly struct SpaceId : System.IEquatable<SpaceId>
{
	private readonly int _id;

	internal SpaceId(int id)
	{
		_id = id;
	}

	public bool Equals(SpaceId other)
	{
		return _id.Equals(other._id);
	}

	public override bool Equals(object? obj)
	{
		return obj is SpaceId id && Equals(id);
	}

	public override int GetHashCode()
	{
		return _id.GetHashCode();
	}
}
