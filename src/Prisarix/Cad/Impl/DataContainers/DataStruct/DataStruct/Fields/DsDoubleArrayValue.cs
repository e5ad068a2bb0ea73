/*
 * Reads and writes a list of doubles through the filer's array calls. The list is cleared before a
 * load, so the stored items replace the old ones.
 */
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsDoubleArrayValue : DsValueArray<double>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value.Clear();
        Value.AddRange(filer.ReadDoubleArr());
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteDoubleArr(Value);
    }
}
