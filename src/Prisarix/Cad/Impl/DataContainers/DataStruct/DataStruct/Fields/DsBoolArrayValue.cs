/*
 * Reads and writes a list of booleans through the filer's array calls. Loading clears the list
 * first, so the stored items replace the old ones rather than being appended.
 */
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsBoolArrayValue : DsValueArray<bool>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value.Clear();
        Value.AddRange(filer.ReadBoolArr());
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteBoolArr(Value);
    }
}
