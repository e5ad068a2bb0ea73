/*
 * Base for single-value fields: it holds a typed Value that subclasses read and write through the
 * filer, and it lets callers copy or assign that value untyped.
 */
using Cad.Impl.DataContainers;
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public abstract class DsValue<T> : IDsValue<T>
{
    public T Value { get; set; }

    public void SetValueFrom(IDsValue value)
    {
        // Throws InvalidCastException if the source is not a DsValue of the same T.
        Value = ((DsValue<T>)value).Value;
    }

    public void SetValue(object val)
    {
        // A value of another type, or null, is ignored and Value keeps its old content.
        if (val is not T t)
        {
            return;
        }
        Value = t;
    }

    public override string ToString()
    {
        return Value.ToString();
    }

    public abstract void LoadValue(IDataObjectFiler filer);

    public abstract void SaveValue(IDataObjectFiler filer);
}
