/*
 * Carries the outcome of building property-setter cache entries for a type. A success holds a
 * non-null entry list, and a failure holds a non-empty error list. Both constructors are private,
 * so every instance comes from one of the two static factories, which guard those rules.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db.Evos.Caches.Validation;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.CAE.Db.Evos.Caches.Creation;

internal sealed class CacheEntryBuildResult
{
    private CacheEntryBuildResult(ConstantList<EvosPropertiesSettersCacheEntry> entries)
    {
        IsSuccess = true;
        Entries = entries;
    }

    private CacheEntryBuildResult(IReadOnlyList<ValidationError> errors)
    {
        IsSuccess = false;
        Errors = errors;
    }

    public bool IsSuccess { get; }

    /// <summary>
    /// Null whenever IsSuccess is false, just as Errors is null whenever it is true, so callers
    /// check IsSuccess before reading either list.
    /// </summary>
    public ConstantList<EvosPropertiesSettersCacheEntry>? Entries { get; }

    public IReadOnlyList<ValidationError>? Errors { get; }

    public static CacheEntryBuildResult Success(ConstantList<EvosPropertiesSettersCacheEntry> entries)
    {
        Guard.ThrowIf.Argument.IsNull(entries);
        return new CacheEntryBuildResult(entries);
    }

    public static CacheEntryBuildResult Failure(IReadOnlyList<ValidationError> errors)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(errors);
        return new CacheEntryBuildResult(errors);
    }
}
