/*
 * Caches built MarkableInfo objects by type and mask string, so each combination runs LoadFields
 * and ParseMask only once. A null or empty mask returns null and is not cached. Entries are added
 * lazily and nothing here removes them, so the cache grows with each new mask.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CAE.Model.Markable;

namespace Prisarix.CAE.MarkService;

internal sealed class MarkableInfoCashe
{
    private readonly Dictionary<Type, Dictionary<string, MarkableInfo>> _infoDictionary = new Dictionary<Type, Dictionary<string, MarkableInfo>>();

    public MarkableInfo GetMarkableInfo(Type objType, [CanBeNull] string maskName)
    {
        if (string.IsNullOrEmpty(maskName))
        {
            return null;
        }

        Dictionary<string, MarkableInfo> infoDictionary = GetDictionaryByType(objType);

        if (infoDictionary.TryGetValue(maskName, out MarkableInfo result))
        {
            return result;
        }

        // On a miss, the rule is built and parsed before being stored, so cached entries are
        // always ready for MakeText.
        result = new MarkableInfo
        {
            MarkType = objType,
            Mask     = maskName,
        };

        result.LoadFields();
        result.ParseMask();

        infoDictionary.Add(maskName, result);

        return result;
    }

    private Dictionary<string, MarkableInfo> GetDictionaryByType([NotNull] Type objType)
    {
        // The inner dictionary for a type is created on first use.
        if (!_infoDictionary.TryGetValue(objType, out Dictionary<string, MarkableInfo> result))
        {
            result = new Dictionary<string, MarkableInfo>();

            _infoDictionary.Add(objType, result);
        }

        return result;
    }
}
