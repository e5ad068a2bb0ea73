/*
 * Finds the data object in a typed source that matches a given source object.
 */
using Prisarix.Data;

namespace Prisarix.Graphic.Db
{
    public interface IDefaultGraphicStrategy
    {
        IDataObject FindDataObject(IDataObject srcObject, IDataTypedSource dataTable);
    }
}
