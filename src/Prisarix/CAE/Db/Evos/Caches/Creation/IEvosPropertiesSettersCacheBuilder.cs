/*
 * Builds, in one call, a constant map from types to constant lists of their
 * EvosPropertiesSettersCacheEntry items.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;

namespace Prisarix.CAE.Db.Evos.Caches.Creation;

internal interface IEvosPropertiesSettersCacheBuilder
{
    ConstantDictionary<Type, ConstantList<EvosPropertiesSettersCacheEntry>> Build();
}
