/*
 * Collects P6_3 and the seven T6_5 tables from the resolved ITableService. The properties are read
 * at construction, so the list holds whatever instances the service has at that moment.
 */
using Prisarix.Utils;

namespace Prisarix.SP130;

public sealed class LightSpTables : SpTableList
{
    public LightSpTables()
    {
        var tables = CwPlatform.ResolveNotNull<ITableService>();
        Tables.Add(tables.P6_3);
        Tables.Add(tables.T6_5_1);
        Tables.Add(tables.T6_5_2);
        Tables.Add(tables.T6_5_3);
        Tables.Add(tables.T6_5_4);
        Tables.Add(tables.T6_5_5);
        Tables.Add(tables.T6_5_6);
        Tables.Add(tables.T6_5_7);
    }
}
