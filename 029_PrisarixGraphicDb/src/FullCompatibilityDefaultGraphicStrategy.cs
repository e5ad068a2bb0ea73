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

        /// <summary>
        /// Whether the default object may stand in for the source object. Every pair of objects of
        /// the type is compatible unless a derived strategy narrows it.
        /// </summary>
        protected virtual bool IsCompatible(T srcObj, T defObj)
        {
            return srcObj != null && defObj != null;
        }
    }
}
