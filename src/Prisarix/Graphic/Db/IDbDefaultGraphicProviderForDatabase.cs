/*
 * Copies default graphics from one data source into another and returns a
 * DbAutoAssignGraphicResult.
 */
using Prisarix.Data;

namespace Prisarix.Graphic.Db
{
    public interface IDbDefaultGraphicProviderForDatabase
    {
        DbAutoAssignGraphicResult SetDefaultGraphic(IDataSource defGraphicSource, IDataSource destDataSource, bool includeTablesWithoutDefaults);
    }
}
