/*
 * Stores a list of object ids as hard pointers. It writes a count followed by one pointer per
 * item, and reads them back in the same order.
 */
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsHpObjectIdArrayValue : DsValueArray<ObjectId>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value.Clear();
        var count = filer.ReadInt();
        // A count of zero or less leaves the list empty.
        for (var i = 0; i < count; i++)
        {
            Value.Add(filer.ReadHardPointerId());
        }
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteInt(Value.Count);
        foreach (var item in Value)
        {
            filer.WriteHardPointerId(item);
        }
    }
}
