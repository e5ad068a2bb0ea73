/*
 * Picks the IDefaultGraphicStrategy to use for a given typed data source.
 */
using Prisarix.Data;

namespace Prisarix.Graphic.Db
{
    public interface IDbDefaultGraphicConvertStrategyProvider
    {
        IDefaultGraphicStrategy GetGraphicStrategy(IDataTypedSource dataTable);
    }
}
