/*
 * Groups the two T6_10 tables taken from the resolved ITableService, read once when this list is
 * constructed.
 */
using Prisarix.Utils;

namespace Prisarix.SP130;

public class DishWasherSpTables : SpTableList
{
    public DishWasherSpTables()
    {
        var tables = CwPlatform.ResolveNotNull<ITableService>();
        Tables.Add(tables.T6_10_1);
        Tables.Add(tables.T6_10_2);
    }
}
