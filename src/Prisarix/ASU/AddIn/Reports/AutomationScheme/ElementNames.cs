/*
 * Builds the name of a CAD object for export: devices combine their description with their kit
 * name, and any other object gives its trimmed name.
 */
using System;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Наименования объектов САПР при переноске в файл или в схему.
/// </summary>
public static class ElementNames
{
    public static string Of(IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device, "device");
        if (device is not DbOpsDevice item)
            return device.DbName.Trim();
        var title = item.DbSpecDescriptionOrDbDescriptionOrDbName.Trim();
        var name = ((DbKit)item).DbName.Trim();
        // For example, title "Pressure sensor PS-10" with name "ps-10" stays as is, because the
        // check ignores case; otherwise the result is "title name".
        return title.Contains(name, StringComparison.CurrentCultureIgnoreCase) ? title : $"{title} {name}";
    }
}
