/*
 * Reads and writes a list of ints through the filer's array calls. Loading empties the list first,
 * so no old items remain.
 */
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsIntArrayValue : DsValueArray<int>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value.Clear();
        Value.AddRange(filer.ReadIntArr());
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteIntArr(Value);
    }
}
