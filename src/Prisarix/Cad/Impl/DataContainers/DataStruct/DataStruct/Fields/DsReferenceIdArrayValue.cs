/*
 * Stores a list of ReferenceId values as a count followed by each item, written in the
 * DsReferenceIdValue format through its static load and save helpers.
 */
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsReferenceIdArrayValue : DsValueArray<ReferenceId>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value.Clear();
        var count = filer.ReadInt();
        // A count of zero or less leaves the list empty.
        for (var i = 0; i < count; i++)
        {
            Value.Add(DsReferenceIdValue.LoadReferenceIdValue(filer));
        }
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteInt(Value.Count);
        foreach (var item in Value)
        {
            DsReferenceIdValue.SaveReferenceIdValue(filer, item);
        }
    }
}
