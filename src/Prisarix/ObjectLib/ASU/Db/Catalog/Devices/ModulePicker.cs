using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// Lets the user pick a module of the catalog for a place that takes only some modules.
/// </summary>
public static class ModulePicker
{
    /// <summary>
    /// The device the user picks in the tables <paramref name="tables"/> of <paramref name="source"/> that the place
    /// takes (<paramref name="fits"/>); null when nothing is picked or the device picked does not fit. A device that
    /// does not fit yet is first handed to <paramref name="prepareNew"/>, which makes a new record one the place takes.
    /// </summary>
    public static DbOpsDevice? PickModule(IDataSource source, ImmutableArray<Type> tables, Func<DbOpsDevice, bool> fits,
        Action<DbOpsDevice> prepareNew)
    {
        Guard.ThrowIf.Argument.IsNull(source);
        Guard.ThrowIf.Argument.IsNull(fits);
        Guard.ThrowIf.Argument.IsNull(prepareNew);

        var picked = source.UserSelect(tables.ToArray());
        if (picked?.Object is not DbOpsDevice device)
            return null;
        if (fits(device))
            return device;

        prepareNew(device);
        if (!fits(device))
            return null;
        picked.SaveObject(device, false);
        return device;
    }
}
