namespace Prisarix.Data;

public static class RefToDbExtensions
{
    /// <summary>
    /// Получает признак пустой ссылки, проверяя ссылку и defaultObject.
    /// </summary>
    public static bool IsEmptyDbRef(this IRefToDb refToDb)
	{
        // A null reference counts as empty.
        if (refToDb == null)
            return true;

        // A negative DbId on the reference itself means nothing has been stored, so the reference
        // is empty.
        var provider = refToDb as IDbIdProvider;
        if (provider != null && provider.DbId < 0)
            return true;

        // Without an EmptyDbRef marker, a reference that gets this far always counts as non-empty.
        // With the marker, it is empty if the target is missing, has a negative id, or is the
        // marker object itself. A non-null target is cast to IDbIdProvider and throws if it does
        // not implement it.
        var dbObject = refToDb.RefToDb;
        return refToDb.EmptyDbRef != null && (dbObject == null || ((IDbIdProvider)dbObject).DbId < 0 || (object)dbObject == (object)refToDb.EmptyDbRef);
    }

    /// <summary>
    /// Получает признак, что ссылка не является пустой, проверка как и в методе <see cref="IsEmptyDbRef"/>.
    /// </summary>
    public static bool IsValidDbRef(this IRefToDb refToDb)
    {
        // A null reference counts as empty and is therefore not valid.
        return !refToDb.IsEmptyDbRef();
    }
}
