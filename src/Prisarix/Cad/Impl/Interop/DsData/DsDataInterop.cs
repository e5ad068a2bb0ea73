/*
 * Lets native code in CwWiseObject.dll call into managed data containers. The constructor builds
 * one delegate per operation, keeps each in a readonly field, and registers their function
 * pointers in a single RegisterDsDataDelegates call. Each callback receives an address, resolves
 * it to an IDsData object through GCHandle.FromIntPtr, and forwards to the matching member. On the
 * way in it converts native strings and arrays to managed values, and on the way out it passes
 * managed lists to the native arrays supplied by the caller.
 */
using Prisarix.Acad;
using Prisarix.Cad.DataContainers;
using Prisarix.Cad.Impl.Interop.ARRT;
using Prisarix.Utils;
using System;
using System.Runtime.InteropServices;

namespace Prisarix.Cad.Impl.Interop.DsData;

[Component(AutoActivate = true)]
public sealed class DsDataInterop
{
    /// <summary>
    /// Bool results and parameters use MarshalAs I1, so they cross as one byte rather than the
    /// default four-byte Win32 BOOL.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.I1)]
    private delegate bool IsInitializedDelegate(nint addr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.I1)]
    private delegate bool InitDsDataDelegate(nint addr, String.InteropString dataName, int versionId);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate int GetVersionIdDelegate(nint addr);

    /// <summary>
    /// Because of CharSet.Unicode, the returned managed string is marshalled to native code as a
    /// wide-character string.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate string DataNameDelegate(nint addr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.I1)]
    private delegate bool IsModifiedDelegate(nint addr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate void ModifyDelegate(nint addr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate void ReleaseModifyDelegate(nint addr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate void SetParentIdDelegate(nint addr, HandleId parentId);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate HandleId GetParentIdDelegate(nint addr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate void CopyStructDelegate(nint thisObjAddr, nint objAddr, [MarshalAs(UnmanagedType.I1)] bool isDeepClone);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate void ConvertFromDelegate(nint thisObjAddr, nint objAddr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate void ClearObjectReferencesDelegate(nint addr, InteropObjectIdArr translationIds);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate void GetReferenceIdsDelegate(nint addr, InteropReferenceIdArr refIds, [MarshalAs(UnmanagedType.I1)] bool isRecursive);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate void GetHardSubDataIdsDelegate(nint addr, InteropObjectIdArr hardIds);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private delegate nint GetCadObjectDelegate(nint thidObj);


    /// <summary>
    /// Receives one struct holding every callback pointer. It is called once per DsDataInterop
    /// instance, from the constructor.
    /// </summary>
    [DllImport("CwWiseObject.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern void RegisterDsDataDelegates(DsDataDelegates delegates);

    /// <summary>
    /// These fields keep the delegates reachable for as long as this instance lives. A pointer from
    /// GetFunctionPointerForDelegate does not itself keep its delegate from being collected, so
    /// dropping a field would leave native code holding a pointer to a collected delegate.
    /// </summary>
    private readonly GetCadObjectDelegate _getCadObjectDelegate;

    private readonly IsInitializedDelegate _isInitializedDelegate;
    private readonly InitDsDataDelegate _initDsDataDelegate;
    private readonly IsModifiedDelegate _isModifiedDelegate;
    private readonly GetVersionIdDelegate _getVersionIdDelegate;
    private readonly DataNameDelegate _dataNameDelegate;
    private readonly ModifyDelegate _modifyDelegate;
    private readonly ReleaseModifyDelegate _releaseModifyDelegate;
    private readonly GetParentIdDelegate _getParentIdDelegate;
    private readonly SetParentIdDelegate _setParentIdDelegate;
    private readonly CopyStructDelegate _copyStructDelegate;
    private readonly ConvertFromDelegate _convertFromDelegate;
    private readonly ClearObjectReferencesDelegate _clearObjectReferencesDelegate;
    private readonly GetReferenceIdsDelegate _getReferenceIdsDelegate;
    private readonly GetHardSubDataIdsDelegate _getHardSubDataIdsDelegate;

    #region ctor
    public DsDataInterop()
    {
        _isInitializedDelegate = IsInitialized;
        _initDsDataDelegate = InitDsData;
        _getVersionIdDelegate = GetVersionId;
        _dataNameDelegate = DataName;
        _isModifiedDelegate = IsModified;
        _modifyDelegate = Modify;
        _releaseModifyDelegate = ReleaseModify;
        _getParentIdDelegate = GetParentId;
        _setParentIdDelegate = SetParentId;
        _copyStructDelegate = CopyStruct;
        _convertFromDelegate = ConvertFrom;
        _clearObjectReferencesDelegate = ClearObjectReferences;
        _getReferenceIdsDelegate = GetReferenceIds;
        _getHardSubDataIdsDelegate = GetHardSubDataIds;
        _getCadObjectDelegate = GetCadObject;

        // Each pointer comes from the stored field rather than from a fresh method-group
        // conversion. That way the registered pointer belongs to the delegate the field keeps
        // alive.
        RegisterDsDataDelegates(new()
        {
            IsInitialized = Marshal.GetFunctionPointerForDelegate(_isInitializedDelegate),
            InitDsData = Marshal.GetFunctionPointerForDelegate(_initDsDataDelegate),
            GetVersionId = Marshal.GetFunctionPointerForDelegate(_getVersionIdDelegate),
            DataName = Marshal.GetFunctionPointerForDelegate(_dataNameDelegate),
            IsModified = Marshal.GetFunctionPointerForDelegate(_isModifiedDelegate),
            Modify = Marshal.GetFunctionPointerForDelegate(_modifyDelegate),
            ReleaseModify = Marshal.GetFunctionPointerForDelegate(_releaseModifyDelegate),
            GetParentId = Marshal.GetFunctionPointerForDelegate(_getParentIdDelegate),
            SetParentId = Marshal.GetFunctionPointerForDelegate(_setParentIdDelegate),
            CopyStruct = Marshal.GetFunctionPointerForDelegate(_copyStructDelegate),
            ConvertFrom = Marshal.GetFunctionPointerForDelegate(_convertFromDelegate),
            ClearObjectReferences = Marshal.GetFunctionPointerForDelegate(_clearObjectReferencesDelegate),
            GetReferenceIds = Marshal.GetFunctionPointerForDelegate(_getReferenceIdsDelegate),
            GetHardSubDataIds = Marshal.GetFunctionPointerForDelegate(_getHardSubDataIdsDelegate),
            GetCadObject = Marshal.GetFunctionPointerForDelegate(_getCadObjectDelegate),
        });
    }
    #endregion

    /// <summary>
    /// addr must be the IntPtr form of a GCHandle whose target implements IDsData. A null or
    /// different target raises ArgumentException. Every callback goes through here, so a bad
    /// address fails the same way in all of them.
    /// </summary>
    private static IDsData GetDsData(nint addr)
    {
        if (GCHandle.FromIntPtr(addr).Target is not IDsData dsData) {
            throw new ArgumentException();
        }

        return dsData;
    }

    /// <summary>
    /// Returns the raw native pointer of the container's CAD object, as held by its CadObj.
    /// </summary>
    private nint GetCadObject(nint addr)
    {
        return GetDsData(addr).CadObj.ObjectPtr();
    }

    private bool IsInitialized(nint addr)
    {
        return GetDsData(addr).IsInitialized;
    }

    /// <summary>
    /// The native string is converted to a managed string before InitDsData runs. The bool result
    /// returns to native code as one byte.
    /// </summary>
    private bool InitDsData(nint addr, String.InteropString dataName, int versionId)
    {
        return GetDsData(addr).InitDsData(dataName.GetString(false), versionId);
    }

    private bool IsModified(nint addr)
    {
        return GetDsData(addr).IsModified();
    }

    private int GetVersionId(nint addr)
    {
        return GetDsData(addr).VersionId;
    }

    private string DataName(nint addr)
    {
        return GetDsData(addr).DataName;
    }

    private void Modify(nint addr)
    {
        GetDsData(addr).Modify();
    }

    private void ReleaseModify(nint addr)
    {
        GetDsData(addr).ReleaseModify();
    }

    private HandleId GetParentId(nint addr)
    {
        return GetDsData(addr).ParentId;
    }

    private void SetParentId(nint addr, HandleId parentId)
    {
        GetDsData(addr).ParentId = parentId;
    }

    /// <summary>
    /// Resolves both addresses first. It then calls CopyStruct on the object behind thisObjAddr,
    /// with the object behind objAddr as the argument and isDeepClone passed through unchanged.
    /// </summary>
    private void CopyStruct(nint thisObjAddr, nint objAddr, bool isDeepClone)
    {
        GetDsData(thisObjAddr).CopyStruct(GetDsData(objAddr), isDeepClone);
    }

    private void ConvertFrom(nint thisObjAddr, nint objAddr)
    {
        GetDsData(thisObjAddr).ConvertFrom(GetDsData(objAddr));
    }

    /// <summary>
    /// The native id array is read in full into a new managed list before the container sees it, so
    /// the container works on that list rather than on the native array.
    /// </summary>
    private void ClearObjectReferences(nint addr, InteropObjectIdArr translationIds)
    {
        GetDsData(addr).ClearObjectReferences(translationIds.GetFrom());
    }

    /// <summary>
    /// The container builds the list, and refIds.PushToRealArr writes it into the array native code
    /// supplied. Results therefore travel back through that array rather than a return value.
    /// </summary>
    private void GetReferenceIds(nint addr, InteropReferenceIdArr refIds, bool isRecursive)
    {
        var interopRefIds = GetDsData(addr).GetReferenceIds(isRecursive);
        refIds.PushToRealArr(interopRefIds);
    }

    /// <summary>
    /// Follows the same pattern as GetReferenceIds: hard sub-data ids go back through the hardIds
    /// array that native code passed in.
    /// </summary>
    private void GetHardSubDataIds(nint addr, InteropObjectIdArr hardIds)
    {
        var interopRefIds = GetDsData(addr).GetHardSubDataIds();
        hardIds.PushToRealArr(interopRefIds);
    }
}
