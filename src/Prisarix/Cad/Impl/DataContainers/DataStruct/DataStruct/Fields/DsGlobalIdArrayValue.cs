/*
 * Reads and writes a list of GlobalId values through the filer's array calls. A load first empties
 * the list, so afterwards it holds exactly what was stored.
 */
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsGlobalIdArrayValue : DsValueArray<GlobalId>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value.Clear();
        Value.AddRange(filer.ReadGlobalIdArr());
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteGlobalIdArr(Value);
    }
}
