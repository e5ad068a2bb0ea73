/*
 * Checks a type's property-setter entries and collects every problem instead of stopping at the
 * first; an empty result means the entries are valid.
 */
using System;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Utils;

namespace Prisarix.CAE.Db.Evos.Caches.Validation;

[Component]
internal sealed class EvosProductTypesCacheDataValidator : IEvosProductTypesCacheDataValidator
{
    public IReadOnlyList<ValidationError> Validate(Type type, ConstantList<EvosPropertiesSettersCacheEntry> cache)
    {
        List<ValidationError> errors = [];
        var containsKeyAttribute = false;

        HashSet<Type> attributeTypes = [];
        foreach (var item in cache)
        {
            // Null items are skipped entirely, so they count neither toward duplicates nor toward
            // the key requirement.
            if (item == null)
            {
                continue;
            }

            // Each setter type may appear once per type. Every later occurrence adds its own
            // error, so three entries sharing one setter produce two errors.
            var attrType = item.Attribute.PropertySetter;
            if (!attributeTypes.Add(attrType))
            {
                errors.Add(new ValidationError(
                    type,
                    $"Duplicate attribute '{attrType.Name}' found on multiple properties."));
            }

            if (item.Attribute.KeyValue)
            {
                containsKeyAttribute = true;
            }
        }

        // An empty entry list is exempt from the key requirement and validates with no errors.
        if (!containsKeyAttribute && cache.Count != 0)
        {
            errors.Add(new ValidationError(
                type,
                "Type must contain at least one property with [EvosPropertyAttribute(KeyValue = true)]."));
        }

        return errors;
    }
}
