/*
 * Holds one double field value, read from and written to the filer as a single double.
 */
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsDoubleValue : DsValue<double>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value = filer.ReadDouble();
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteDouble(Value);
    }
}
