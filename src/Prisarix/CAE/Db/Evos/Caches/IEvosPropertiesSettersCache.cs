/*
 * Returns, for a type, a read-only list of its property-setter cache entries.
 */
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System;

namespace Prisarix.CAE.Db.Evos.Caches;

public interface IEvosPropertiesSettersCache
{
    ReadOnlyList<EvosPropertiesSettersCacheEntry> Get(Type type);
}
