/*
 * Exposes a bus's fider list as DbElFiderKitItem entries, alongside an older interface that lists
 * DbElFider objects directly.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IFiderDbBus : IDbIdProvider
    {
        List<DbElFiderKitItem> FiderList { get; }
    }

    public interface IFiderDbBusOld
    {
        List<DbElFider> FiderListOld { get; }
    }
}
