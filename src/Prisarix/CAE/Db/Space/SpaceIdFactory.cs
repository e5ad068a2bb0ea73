/*
 * Hands out SpaceId values from one shared counter that starts at 1 and rises by one per GetNewId
 * call: 1, 2, 3 and so on.
 */
namespace Prisarix.CAE.Db.Space;

public sealed class SpaceIdFactory
{
	private static readonly SpaceIdFactory Instance = new();

	private int _currentId = 1;

	private SpaceIdFactory()
	{
	}

	public static SpaceId GetNewId()
	{
		return Instance.GetNewIdInternal();
	}

	private SpaceId GetNewIdInternal()
	{
		return new SpaceId(_currentId++);
	}
}
