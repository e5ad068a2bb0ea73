/*
 * Holds one boolean field value, read from and written to the filer as a single bool.
 */
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsBoolValue : DsValue<bool>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value = filer.ReadBool();
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteBool(Value);
    }
}
