/*
 * Collects the T6_1, T7_1a and T6_3 tables from the resolved ITableService. The properties are
 * read at construction, so the list holds whatever instances the service has at that moment.
 */
using Prisarix.Utils;

namespace Prisarix.SP130;

public sealed class FlatSpTables : SpTableList
{
    public FlatSpTables()
    {
        var tables = CwPlatform.ResolveNotNull<ITableService>();
        Tables.Add(tables.T6_1_1);
        Tables.Add(tables.T6_1_2);
        Tables.Add(tables.T6_1_3);

        Tables.Add(tables.T7_1a_1);
        Tables.Add(tables.T7_1a_2);
        Tables.Add(tables.T7_1a_1_1);
        Tables.Add(tables.T7_1a_1_2);

        Tables.Add(tables.T6_3);
    }
}
