/*
 * Wraps a typed key so grooming item ids match only when their runtime types and wrapped values
 * are equal; cable ids wrap any non-null object.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity;

public class CommonId<T> : IGroomingItemId, IEquatable<IGroomingItemId>
{
    private readonly T _id;

    protected CommonId(T id)
    {
        _id = id;
    }

    public bool Equals(IGroomingItemId? other)
    {
        // A null other makes the type check false, so the cast never runs.
        return this.GetType() == other?.GetType() && _id!.Equals(((CommonId<T>)other)._id);
    }
}

public sealed class GroomingCableId : CommonId<object>
{
    public GroomingCableId([NotNull] object id) : base(id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
    }
}
