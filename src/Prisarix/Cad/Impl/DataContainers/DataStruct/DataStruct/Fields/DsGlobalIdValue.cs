/*
 * Holds one GlobalId field value, read from and written to the filer through its dedicated
 * GlobalId calls.
 */
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsGlobalIdValue : DsValue<GlobalId>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value = filer.ReadGlobalId();
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteGlobalId(Value);
    }
}
