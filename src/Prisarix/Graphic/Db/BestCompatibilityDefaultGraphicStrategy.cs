/*
 * Base class for strategies that pick the best row from a default-graphic table. The source object
 * is cast to T and stored first. Rows then pass the overridable Filter and are insertion-sorted
 * with the overridable Compare. The first remaining row is returned.
 */
using System.Linq;
using Prisarix.Data;
using Prisarix.Studio;

namespace Prisarix.Graphic.Db;

public abstract class BestCompatibilityDefaultGraphicStrategy<T> : IDefaultGraphicStrategy where T : class, IDbObject
{
    #region Заштита

    /// <summary>
    /// Set by FindDataObject before Filter and Compare run, so overrides can compare candidates
    /// against the current source.
    /// </summary>
    protected  T SourceObject { get; private set; }

    #endregion

    #region IDefaultGraphicStrategy

    public IDataObject FindDataObject(IDataObject srcObject, IDataTypedSource dataTable)
    {
        SourceObject = srcObject.Object as T;
        if (SourceObject == null)
        {
            // A source object that is not a T gets no default row.
            return null;
        }

        // Rows whose object is not a T reach Filter and Compare as null.
        var dbObjects = dataTable.DataObjects.Where(t => Filter(t.Object as T)).ToList();
        CollectionUtills.InsertionSort(dbObjects, (dbObj1, dbObj2) => Compare(dbObj1.Object as T, dbObj2.Object as T));
        return dbObjects.FirstOrDefault();
    }

    #endregion

    #region Virtual

    protected virtual bool Filter(T arg)
    {
        return true;
    }

    protected virtual int Compare(T x, T y)
    {
        return 0;
    }

    #endregion
}
