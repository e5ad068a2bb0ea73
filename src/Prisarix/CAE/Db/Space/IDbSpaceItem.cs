/*
 * Gives an item's id and type, its instance, and a view of it as a space.
 */
namespace Prisarix.CAE.Db.Space;

public interface IDbSpaceItem
{
    SpaceItemId ItemId { get; }

    DbSpaceItemType ItemType { get; }

    IDbSpaceItemInstance<IDbSpaceItem> GetItemInstance();

    IDbSpace AsSpace();
}
