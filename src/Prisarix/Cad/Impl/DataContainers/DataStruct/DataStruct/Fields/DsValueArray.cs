/*
 * Base for list fields. Value is a single list created with the instance and never replaced, so
 * loads and assignments refill it in place.
 */
using System.Collections.Generic;
using Cad.Impl.DataContainers;
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public abstract class DsValueArray<T> : IDsArrayValue<T>
{
    #region Implementation of IDsArrayValue

    public List<T> Value { get; } = new();

    public void SetValueFrom(IDsValue value)
    {
        // Copies the source's items rather than sharing its list; a source with another element
        // type throws InvalidCastException.
        Value.Clear();
        Value.AddRange(((DsValueArray<T>)value).Value);
    }

    public void SetValue(object val)
    {
        // Accepts any IEnumerable<T>, such as an array or a list; other values and null are
        // ignored.
        if (val is not IEnumerable<T> tArr)
        {
            return;
        }
        Value.Clear();
        Value.AddRange(tArr);
    }

    #endregion

    #region Implementation of IDsValue

    public abstract void LoadValue(IDataObjectFiler filer);

    public abstract void SaveValue(IDataObjectFiler filer);

    #endregion
}
