/*
 * Checks a type's property-setter cache entries and returns any validation errors as a read-only
 * list.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;

namespace Prisarix.CAE.Db.Evos.Caches.Validation;

internal interface IEvosProductTypesCacheDataValidator
{
    IReadOnlyList<ValidationError> Validate(Type type, ConstantList<EvosPropertiesSettersCacheEntry> cache);
}
