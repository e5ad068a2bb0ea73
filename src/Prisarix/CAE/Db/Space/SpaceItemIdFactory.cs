/*
 * Issues SpaceItemId values from one shared counter starting at 1. Each GetNewId returns the
 * current value and then increments it, separately from SpaceIdFactory's counter.
 */
namespace Prisarix.CAE.Db.Space;

public sealed class SpaceItemIdFactory
{
	private static readonly SpaceItemIdFactory Instance = new();

	private int _currentId = 1;

	private SpaceItemIdFactory()
	{
	}

	public static SpaceItemId GetNewId()
	{
		return Instance.GetNewIdInternal();
	}

	private SpaceItemId GetNewIdInternal()
	{
		return new SpaceItemId(_currentId++);
	}
}
