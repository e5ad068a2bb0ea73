/*
 * Holds one object id, read from and written to the filer as a hard pointer id.
 */
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsHpObjectIdValue : DsValue<ObjectId>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value = filer.ReadHardPointerId();
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteHardPointerId(Value);
    }
}
