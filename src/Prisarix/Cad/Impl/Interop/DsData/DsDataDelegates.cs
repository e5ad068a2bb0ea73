using System.Runtime.InteropServices;

namespace Prisarix.Cad.Impl.Interop.DsData;

/// <summary>
/// Function pointers of the managed data structure callbacks that the native core calls. The
/// native module reads the pointers by position, so the field order is part of the native layout.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct DsDataDelegates
{
    public nint IsInitialized;
    public nint InitDsData;
    public nint GetVersionId;
    public nint DataName;
    public nint IsModified;
    public nint Modify;
    public nint ReleaseModify;
    public nint GetParentId;
    public nint SetParentId;
    public nint CopyStruct;
    public nint ConvertFrom;
    public nint ClearObjectReferences;
    public nint GetReferenceIds;
    public nint GetHardSubDataIds;
    public nint GetCadObject;
}
