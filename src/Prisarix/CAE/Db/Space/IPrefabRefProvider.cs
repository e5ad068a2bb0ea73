/*
 * Exposes a read-only DbPrefabModelKit reference to a prefab kit.
 */
using Prisarix.CAE.Db.DbDevice;

namespace Prisarix.CAE.Db.Space;

public interface IPrefabRefProvider
{
    DbPrefabModelKit DbPrefabRef { get; }
}
