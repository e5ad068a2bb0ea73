/*
 * Lets each serializer work on its own data type while callers pass plain objects: the object
 * overloads check the type, call the typed abstract overload and report the filer's status.
 */
using System;
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataSerializer;

public abstract class DataSerializer<T> : IDataSerializer where T : class
{
    #region Implementation of IDataSerializer

    public Type DataType => typeof(T);

    public ErrCode DataIn(IDataObjectFiler filer, object data, int versionId)
    {
        // Null data also fails this test and throws.
        if (data is not T dataT)
        {
            throw new Exception("Load: Wrong data type in serializer: " + GetType().Name);
        }
        DataIn(filer, dataT, versionId);
        // The result is the filer's status; the return value of the typed overload is not used.
        return filer.FilerStatus();
    }

    public ErrCode DataOut(IDataObjectFiler filer, object data)
    {
        if (data is not T dataT)
        {
            throw new Exception("Save: Wrong data type in serializer: " + GetType().Name);
        }
        DataOut(filer, dataT);
        return filer.FilerStatus();
    }

    public abstract ErrCode DataIn(IDataObjectFiler filer, T data, int versionId);

    public abstract ErrCode DataOut(IDataObjectFiler filer, T data);

    #endregion
}
