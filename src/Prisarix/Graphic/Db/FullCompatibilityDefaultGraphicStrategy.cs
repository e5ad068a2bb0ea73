/*
 * Finds a default data object for a source object: the first object in the table that IsCompatible
 * accepts. Both objects are cast with as T, so an object that is not a T reaches IsCompatible as
 * null. Returns null when no object matches.
 */
using System;
using System.Linq;
using Prisarix.Data;

namespace Prisarix.Graphic.Db
{
    public partial class FullCompatibilityDefaultGraphicStrategy<T> : IDefaultGraphicStrategy
        where T : class, IDbObject
    {
        public IDataObject FindDataObject(IDataObject srcObject, IDataTypedSource dataTable)
        {
            var defaultObject = dataTable.DataObjects.Where
                (x => IsCompatible(srcObject.Object as T, x.Object as T)).FirstOrDefault();

            return defaultObject;
        }
    }
}
