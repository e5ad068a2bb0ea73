/*
 * Exposes a space's id, items and item instances, with SaveSpace and UpdateGraphicProvider.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Db.Space;

public interface IDbSpace
{
    SpaceId SpaceId { get; }

    IReadOnlyList<IDbSpaceItem> Items { get; }

    IReadOnlyList<IDbSpaceItemInstance<IDbSpaceItem>> Instances { get; }

    void SaveSpace();

    void UpdateGraphicProvider();
}
