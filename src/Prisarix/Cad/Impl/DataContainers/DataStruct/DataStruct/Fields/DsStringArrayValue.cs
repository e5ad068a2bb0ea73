/*
 * Reads and writes a list of strings through the filer's array calls. Loading clears the list
 * first, so the stored items replace the old ones.
 */
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsStringArrayValue : DsValueArray<string>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value.Clear();
        Value.AddRange(filer.ReadStrArr());
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteStrArr(Value);
    }
}
