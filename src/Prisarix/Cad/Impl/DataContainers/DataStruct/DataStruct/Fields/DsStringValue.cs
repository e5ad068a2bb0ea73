/*
 * Holds one string field value, read from and written to the filer as a single string.
 */
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsStringValue : DsValue<string>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value = filer.ReadStr();
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteStr(Value);
    }
}
