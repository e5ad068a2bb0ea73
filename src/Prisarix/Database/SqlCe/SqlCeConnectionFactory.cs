/*
 * Returns a new, not yet opened SQL Server Compact connection per call.
 */
using Prisarix.Database.SqlBase;

namespace Prisarix.Database.SqlCe;

public static class SqlCeConnectionFactory
{
    public static IDataSourceConnection CreateConnection()
    {
        return new SqlCeDataSourceConnection();
    }
}
