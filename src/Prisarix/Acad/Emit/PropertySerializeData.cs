/*
 * Carries the context for one property's load or save: the data record, the slot index in it, the
 * object owning the property and the paper id used for references.
 */
using Prisarix.Cad.DataContainers;

namespace Prisarix.Acad.Emit;

public struct PropertySerializeData
{
    public PropertySerializeData(IDsData dsData, int index, object obj, int paperId)
    {
        Guard.ThrowIf.Argument.IsNull(dsData, nameof(dsData));
        Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));

        DsData  = dsData;
        Obj     = obj;
        Index   = index;
        PaperId = paperId;
    }
    
    public IDsData DsData { get; }
    
    public int Index { get; }
    
    public object Obj { get; }
    
    public int PaperId { get; }
}
