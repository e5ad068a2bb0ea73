using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;

namespace Prisarix.ObjectLib.ASU.Db.Catalog;

/// <summary>
/// Lets the user pick a record of the catalog out of some tables, keeping to the records of one family.
/// </summary>
public static class CatalogPicker
{
    /// <summary>
    /// The record the user picks in the tables <paramref name="tables"/> of <paramref name="source"/>, starting from
    /// <paramref name="current"/>; null when nothing is picked. A record of the tables that is not of the family
    /// <paramref name="fits"/> accepts is made one by <paramref name="prepare"/> and saved; a record that still does
    /// not fit is refused (null).
    /// </summary>
    public static IDbObject? Pick(IDataSource source, ImmutableArray<Type> tables, Func<IDbObject, bool> fits,
        Action<IDbObject> prepare, IDbObject? current = null)
    {
        Guard.ThrowIf.Argument.IsNull(source);
        Guard.ThrowIf.Argument.IsNull(fits);
        Guard.ThrowIf.Argument.IsNull(prepare);

        var types = tables.ToArray();
        var picked = current is null ? source.UserSelect(types) : source.UserSelect(types, current.GetType(), current.DbId);
        if (picked?.Object is not IDbObject record)
            return null;
        if (fits(record))
            return record;

        prepare(record);
        if (!fits(record))
            return null;
        picked.SaveObject(record, false);
        return record;
    }
}
