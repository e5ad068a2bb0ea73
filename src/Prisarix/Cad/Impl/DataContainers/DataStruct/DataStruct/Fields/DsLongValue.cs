/*
 * Keeps an int in memory but stores it in the filer as a long. Loading casts the long it reads
 * back to int.
 */
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

public sealed class DsLongValue : DsValue<int>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value = (int) filer.ReadLong();
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        filer.WriteLong(Value);
    }
}
