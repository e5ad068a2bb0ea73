/*
 * Holds one int field value, read from and written to the filer as a single int.
 */
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsIntValue : DsValue<int>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value = filer.ReadInt();
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteInt(Value);
    }
}
