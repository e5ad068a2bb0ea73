/*
 * Adds one native entity operation on top of CadInteropObject. The entity pointer is kept apart
 * from the object pointer passed to the base class, and AppearEmptyConnectionPoint forwards a
 * connection point id to CwWiseObject.dll on that entity pointer.
 */
using System.Runtime.InteropServices;

namespace Prisarix.Cad.Impl.Interop.CadObject;

internal class CadInteropEntity : CadInteropObject, ICadCliEntity
{
    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void CadEntity_AppearEmptyConnectionPoint(nint objPtr, int cpId);


    private readonly nint _cadCliEntity;

    public CadInteropEntity(nint cadCliEntity, nint cadCliObject) : base(cadCliObject)
    {
        _cadCliEntity = cadCliEntity;
    }

    public void AppearEmptyConnectionPoint(int cpId)
    {
        CadEntity_AppearEmptyConnectionPoint(_cadCliEntity, cpId);
    }
}
