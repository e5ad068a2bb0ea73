/*
 * Groups the two T6_4 tables taken from the resolved ITableService at construction.
 */
using Prisarix.Utils;

namespace Prisarix.SP130;

public sealed class LiftSpTables : SpTableList
{
    public LiftSpTables()
    {
        var tables = CwPlatform.ResolveNotNull<ITableService>();
        Tables.Add(tables.T6_4_1);
        Tables.Add(tables.T6_4_2);
    }
}
