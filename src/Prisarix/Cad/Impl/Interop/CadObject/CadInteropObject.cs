/*
 * Exposes a native object pointer through ICadCliObject by forwarding each call to a
 * CwWiseObject.dll export, with that pointer as the first argument. The pointer is fixed at
 * construction and never replaced. ObjectPtr returns it unchanged, which DsDataInterop uses to
 * give native code the object behind a data container.
 */
using Prisarix.Acad;
using Prisarix.Cad.Impl.Interop.String;
using System.Runtime.InteropServices;

namespace Prisarix.Cad.Impl.Interop.CadObject;

internal class CadInteropObject : ICadCliObject
{
    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void CadObject_AssertWrite(nint objPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void CadObject_AssertRead(nint objPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern ObjectId CadObject_ObjectId(nint objPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern ObjectId CadObject_GetIdByHandle(nint objPtr, HandleId hId);

    private readonly nint _cadCliObject;

    internal CadInteropObject(nint cadCliObject)
    {
        _cadCliObject = cadCliObject;
    }

    public nint ObjectPtr()
    {
        return _cadCliObject;
    }

    public void AssertWrite()
    {
        CadObject_AssertWrite(_cadCliObject);
    }

    public void AssertRead()
    {
        CadObject_AssertRead(_cadCliObject);
    }

    /// <summary>
    /// Each read of Id calls into native code again, because the value is not cached.
    /// </summary>
    public ObjectId Id => CadObject_ObjectId(_cadCliObject);

    public ObjectId GetIdByHandle(HandleId hId)
    {
        return CadObject_GetIdByHandle(_cadCliObject, hId);
    }
}
