/*
 * Presents an existing database object plus a fixed item list as a space: Items is set once at
 * construction, Instances builds a fresh instance per item on each read, and SaveSpace saves the
 * wrapped object through its data object when that is an IItemObject.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Reflection;

namespace Prisarix.CAE.Db.Space;

/// <summary>
/// Обертка пространства вокруг <see cref="IDbObject"/>.
/// </summary>
public sealed class DbWrapperSpace : IDbSpace
{
    /// <summary>
    /// A new id is drawn per wrapper, so two wrappers around the same object get different ids.
    /// </summary>
    public SpaceId SpaceId { get; } = SpaceIdFactory.GetNewId();
    private readonly IDbObject _dbObject;

    public DbWrapperSpace(IDbObject dbObject, IReadOnlyList<IDbSpaceItem> spaceItems)
    {
        Guard.ThrowIf.Argument.IsNull(spaceItems, nameof(spaceItems));

        Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
        _dbObject = dbObject;
        Items = spaceItems;
    }

    public IReadOnlyList<IDbSpaceItem> Items { get; }
    public IReadOnlyList<IDbSpaceItemInstance<IDbSpaceItem>> Instances
    {
        get
        {
            var result = new List<IDbSpaceItemInstance<IDbSpaceItem>>();
            foreach (var item in Items)
            {
                var instance = item.GetItemInstance();
                result.Add(instance);
            }
            return result;
        }
    }
    public void SaveSpace()
    {
        (_dbObject.DataObject as IItemObject)?.SaveObject(_dbObject);
    }

    public void UpdateGraphicProvider()
    {
    }
}
