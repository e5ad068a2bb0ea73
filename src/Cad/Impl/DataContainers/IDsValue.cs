/*
 * Declares the untyped contract of a stored data value: set from an object, copy from another
 * value, and load or save through a filer. The generic form adds a typed, settable Value on top of
 * it.
 */
using Prisarix.Cad.CadDataSerialization;

namespace Cad.Impl.DataContainers;

public interface IDsValue
{
    void SetValue(object val);

    void SetValueFrom(IDsValue value);

    void LoadValue(IDataObjectFiler filer);

    void SaveValue(IDataObjectFiler filer);
}

public interface IDsValue<T> : IDsValue
{
    T Value { get; set; }
}
