/*
 * Wraps a native serializer pointer behind IDataObjectFiler so that managed objects can write and
 * read typed values through functions exported by CwWiseObject.dll. Each public Write or Read
 * method passes the pointer stored at construction, plus the value, to one matching cdecl entry.
 * List variants first build an interop array struct and pass it by value; the read variants then
 * convert that struct back into a List. A separate static helper finds a filer type by name in a
 * loaded core assembly, creates it and gives it a native filer pointer through SetFiler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;
using Prisarix.Cad.Impl.Interop.ARRT;
using Prisarix.Cad.Impl.Interop.String;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using JetBrains.Annotations;
using Prisarix.Common.Extensions;
using Prisarix.Platform;

namespace Prisarix.Cad.Impl.CadDwgInOut;

/// <summary>
/// The instance never frees or checks the pointer it holds, so the creator owns the serializer and
/// must keep it alive for as long as this filer is used.
/// </summary>
public sealed class CadDataFiler : IDataObjectFiler
{
    /// <summary>
    /// Set once in the constructor and passed as the first argument of every native call; SetFiler
    /// has an empty body, so it cannot replace this handle.
    /// </summary>
    readonly IntPtr _serializer;
    public void SetFiler(IntPtr filer) { }

    /// <summary>
    /// Each entry below uses cdecl and takes the serializer pointer first; scalar writes pass the
    /// value directly, and array writes pass an interop array struct by value.
    /// </summary>
    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteInt(IntPtr serializerPtr, int val);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteIntArr(IntPtr serializerPtr, InteropIntArr intArr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteBool(IntPtr serializerPtr, bool val);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteBoolArr(IntPtr serializerPtr, InteropBoolArr boolArr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteByte(IntPtr serializerPtr, byte val);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteDouble(IntPtr serializerPtr, double val);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteDoubleArr(IntPtr serializerPtr, InteropDoubleArr doubleArr);

    /// <summary>
    /// CharSet.Unicode with LPWStr sends the string as a null-terminated UTF-16 pointer for the
    /// duration of the call, and a null string is passed as a null pointer.
    /// </summary>
    [DllImport("CwWiseObject.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteStr(IntPtr serializerPtr, [MarshalAs(UnmanagedType.LPWStr)] string val);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteStrArr(IntPtr serializerPtr, InteropStringArr strArr);

    /// <summary>
    /// The native long entries take and return a 32-bit int, which is why WriteLong narrows its
    /// argument and ReadLong widens its result.
    /// </summary>
    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteLong(IntPtr serializerPtr, int val);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteLongArr(IntPtr serializerPtr, InteropLongArr longArr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteHandle(IntPtr serializerPtr, HandleId val);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteHandleArr(IntPtr serializerPtr, InteropHandleArr handleArr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteGlobalId(IntPtr serializerPtr, GlobalId val);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteGlobalIdArr(IntPtr serializerPtr, InteropGlobalIdArr handleArr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteHardPointerId(IntPtr serializerPtr, ObjectId val);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WriteSoftPointerId(IntPtr serializerPtr, ObjectId val);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WritePoint3d(IntPtr serializerPtr, Point3d val);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_WritePoint3dArr(IntPtr serializerPtr, InteropPoint3dArr handleArr);

    /// <summary>
    /// Scalar reads return their value directly, while array reads receive a prepared interop array
    /// struct for the native side to fill.
    /// </summary>
    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern int CadDataFilerService_ReadInt(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_ReadIntArr(IntPtr serializerPtr, InteropIntArr intArr);

    /// <summary>
    /// The result is marshalled as a single byte, so any nonzero byte becomes true.
    /// </summary>
    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    static extern bool CadDataFilerService_ReadBool(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_ReadBoolArr(IntPtr serializerPtr, InteropBoolArr boolArr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern byte CadDataFilerService_ReadByte(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern double CadDataFilerService_ReadDouble(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_ReadDoubleArr(IntPtr serializerPtr, InteropDoubleArr doubleArr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern InteropString CadDataFilerService_ReadStr(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_ReadStrArr(IntPtr serializerPtr, InteropStringArr boolArr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern int CadDataFilerService_ReadLong(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_ReadLongArr(IntPtr serializerPtr, InteropLongArr longArr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern HandleId CadDataFilerService_ReadHandle(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_ReadHandleArr(IntPtr serializerPtr, InteropHandleArr handleArr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern GlobalId CadDataFilerService_ReadGlobalId(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_ReadGlobalIdArr(IntPtr serializerPtr, InteropGlobalIdArr handleArr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern ObjectId CadDataFilerService_ReadHardPointerId(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern ObjectId CadDataFilerService_ReadSoftPointerId(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern Point3d CadDataFilerService_ReadPoint3d(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void CadDataFilerService_ReadPoint3dArr(IntPtr serializerPtr, InteropPoint3dArr point3DArr);

    /// <summary>
    /// The remaining entries query the serializer instead of moving data: its status, and the
    /// mapping between object ids and handles.
    /// </summary>
    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern ErrCode CadDataFilerService_filerStatus(IntPtr serializerPtr);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern HandleId CadDataFilerService_GetHandleById(IntPtr serializerPtr, ObjectId id);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern ObjectId CadDataFilerService_getObjectIdByHandle(IntPtr serializerPtr, HandleId id);

    /// <summary>
    /// Stores the pointer without validating it; IntPtr.Zero is accepted and only reaches native
    /// code on the first Read or Write call.
    /// </summary>
    public CadDataFiler(IntPtr serializer)
    {
        _serializer = serializer;
    }
    /// <summary>
    /// The null-forgiving initializer leaves this property null until something assigns it.
    /// </summary>
    public IDataObjectFiler TestObjectFiler { get; set; } = null!;
    #region Writing

    public void WriteInt([UsedImplicitly] int val)
    {
        CadDataFilerService_WriteInt(_serializer, val);
    }

    /// <summary>
    /// The value returned by PushToNewArr is held in a using variable until the method returns, so
    /// whatever it releases stays in place while the native write runs.
    /// </summary>
    public void WriteIntArr(List<int> intArr)
    {
        InteropIntArr arr = default;
        using var _ = arr.PushToNewArr(intArr);
        CadDataFilerService_WriteIntArr(_serializer, arr);
    }

    public void WriteBool(bool val)
    {
        CadDataFilerService_WriteBool(_serializer, val);
    }
    public void WriteBoolArr(List<bool> boolArr)
    {
        InteropBoolArr arr = default;
        using var _ = arr.PushToNewArr(boolArr);
        CadDataFilerService_WriteBoolArr(_serializer, arr);
    }

    public void WriteByte(byte val)
    {
        CadDataFilerService_WriteByte(_serializer, val);
    }

    public void WriteDouble(double val)
    {
        CadDataFilerService_WriteDouble(_serializer, val);
    }
    public void WriteDoubleArr(List<double> doubleArr)
    {
        InteropDoubleArr arr = default;
        using var _ = arr.PushToNewArr(doubleArr);
        CadDataFilerService_WriteDoubleArr(_serializer, arr);
    }

    public void WriteStr(string val)
    {
        CadDataFilerService_WriteStr(_serializer, val);
    }

    public void WriteStrArr(List<string> strArr)
    {
        InteropStringArr arr = default;
        using var _ = arr.PushToNewArr(strArr);
        CadDataFilerService_WriteStrArr(_serializer, arr);
    }

    /// <summary>
    /// The native entry takes an int, so the value is cast to 32 bits and keeps only its low bits;
    /// for example, 5000000000 is written as 705032704.
    /// </summary>
    public void WriteLong(long val)
    {
        CadDataFilerService_WriteLong(_serializer, (int)val);
    }
    public void WriteLongArr(List<long> longArr)
    {
        InteropLongArr arr = default;
        using var _ = arr.PushToNewArr(longArr);
        CadDataFilerService_WriteLongArr(_serializer, arr);
    }

    public void WriteHandle(HandleId id)
    {
        CadDataFilerService_WriteHandle(_serializer, id);
    }

    public void WriteHandleArr(List<HandleId> idArr)
    {
        InteropHandleArr arr = default;
        using var _ = arr.PushToNewArr(idArr);
        CadDataFilerService_WriteHandleArr(_serializer, arr);
    }

    public void WriteGlobalId(GlobalId id)
    {
        CadDataFilerService_WriteGlobalId(_serializer, id);
    }

    public void WriteGlobalIdArr(List<GlobalId> idArr)
    {
        InteropGlobalIdArr arr = default;
        using var _ = arr.PushToNewArr(idArr);
        CadDataFilerService_WriteGlobalIdArr(_serializer, arr);
    }

    public void WriteHardPointerId(ObjectId val)
    {
        CadDataFilerService_WriteHardPointerId(_serializer, val);
    }

    public void WriteSoftPointerId(ObjectId val)
    {
        CadDataFilerService_WriteSoftPointerId(_serializer, val);
    }

    public void WritePoint(Point3d val)
    {
        CadDataFilerService_WritePoint3d(_serializer, val);
    }

    public void WritePointArr(List<Point3d> pntArr)
    {
        InteropPoint3dArr arr = default;
        using var _ = arr.PushToNewArr(pntArr);
        CadDataFilerService_WritePoint3dArr(_serializer, arr);
    }

    #endregion
    #region Reading
    /// <summary>
    /// No key or position is passed to any read, so the value returned depends on the serializer's
    /// state and the order of calls on it; a reader has to repeat the sequence of types that the
    /// writer used.
    /// </summary>
    public int ReadInt()
    {
        return CadDataFilerService_ReadInt(_serializer);
    }

    /// <summary>
    /// PushToNewArr(null) prepares an array with no managed source data for the native read to
    /// fill, and GetFrom builds the returned List from it before the using variable is disposed at
    /// method exit.
    /// </summary>
    public List<int> ReadIntArr()
    {
        InteropIntArr arr = default;
        using var _ = arr.PushToNewArr(null);
        CadDataFilerService_ReadIntArr(_serializer, arr);
        return arr.GetFrom();
    }

    public bool ReadBool()
    {
        return CadDataFilerService_ReadBool(_serializer);
    }

    public List<bool> ReadBoolArr()
    {
        InteropBoolArr arr = default;
        using var _ = arr.PushToNewArr(null);
        CadDataFilerService_ReadBoolArr(_serializer, arr);
        return arr.GetFrom();
    }

    public byte ReadByte()
    {
        return CadDataFilerService_ReadByte(_serializer);
    }

    public double ReadDouble()
    {
        return CadDataFilerService_ReadDouble(_serializer);
    }

    public List<double> ReadDoubleArr()
    {
        InteropDoubleArr arr = default;
        using var _ = arr.PushToNewArr(null);
        CadDataFilerService_ReadDoubleArr(_serializer, arr);
        return arr.GetFrom();
    }

    public string ReadStr()
    {
        // The native call returns an interop string struct, which GetString converts into the
        // managed string that is returned.
        return CadDataFilerService_ReadStr(_serializer).GetString(true);
    }

    public List<string> ReadStrArr()
    {
        InteropStringArr arr = default;
        using var _ = arr.PushToNewArr(null);
        CadDataFilerService_ReadStrArr(_serializer, arr);
        return arr.GetFrom();
    }

    public long ReadLong()
    {
        // The native read yields an int, so the result always lies within int range, and a value
        // written through WriteLong comes back in its narrowed form.
        return CadDataFilerService_ReadLong(_serializer);
    }

    public List<long> ReadLongArr()
    {
        InteropLongArr arr = default;
        using var _ = arr.PushToNewArr(null);
        CadDataFilerService_ReadLongArr(_serializer, arr);
        return arr.GetFrom();
    }

    public HandleId ReadHandle()
    {
        return CadDataFilerService_ReadHandle(_serializer);
    }

    public List<HandleId> ReadHandleArr()
    {
        InteropHandleArr arr = default;
        using var _ = arr.PushToNewArr(null);
        CadDataFilerService_ReadHandleArr(_serializer, arr);
        return arr.GetFrom();
    }
    public GlobalId ReadGlobalId()
    {
        return CadDataFilerService_ReadGlobalId(_serializer);
    }

    public List<GlobalId> ReadGlobalIdArr()
    {
        InteropGlobalIdArr arr = default;
        using var _ = arr.PushToNewArr(null);
        CadDataFilerService_ReadGlobalIdArr(_serializer, arr);
        return arr.GetFrom();
    }
    public ObjectId ReadHardPointerId()
    {
        return CadDataFilerService_ReadHardPointerId(_serializer);
    }

    public ObjectId ReadSoftPointerId()
    {
        return CadDataFilerService_ReadSoftPointerId(_serializer);
    }

    public Point3d ReadPoint()
    {
        return CadDataFilerService_ReadPoint3d(_serializer);
    }

    public List<Point3d> ReadPointArr()
    {
        InteropPoint3dArr arr = default;
        using var _ = arr.PushToNewArr(null);
        CadDataFilerService_ReadPoint3dArr(_serializer, arr);
        return arr.GetFrom();
    }

    #endregion
    #region Filer Service

    /// <summary>
    /// Lets a caller inspect the native serializer's error state after a sequence of reads or
    /// writes; none of the Read or Write methods in this class check it themselves.
    /// </summary>
    public ErrCode FilerStatus()
    {
        return CadDataFilerService_filerStatus(_serializer);
    }

    /// <summary>
    /// The native serializer performs the whole translation; this class keeps no cache of id and
    /// handle pairs, so each call goes to native code.
    /// </summary>
    public HandleId GetHandleById(ObjectId id)
    {
        return CadDataFilerService_GetHandleById(_serializer, id);
    }
    public ObjectId GetObjectIdByHandle(HandleId handleId)
    {
        return CadDataFilerService_getObjectIdByHandle(_serializer, handleId);
    }
    #endregion
}

/// <summary>
/// Builds a filer by reflection, choosing its type at runtime from a loaded assembly instead of
/// referencing that type directly.
/// </summary>
internal static class OldFilerCreator
{
    static Type GetFilerType()
    {
        // Takes the first loaded assembly whose full name contains "Prisarix.Cad.Core". A null
        // entry in the sequence throws from the guard instead of being skipped.
        var assembly = PrisarixTypesProvider.GetAssemblies().FirstOrDefault(x => {
            Guard.ThrowIf.Variable.IsNull(x, nameof(x));
            return x.FullName.Contains("Prisarix.Cad.Core");
        });
        // Picks the first type, in GetTypes order, whose full name contains the substring, so
        // longer names that include it also match; a type with a null FullName is skipped, and a
        // missing assembly leaves filerType null.
        var filerType = assembly?.GetTypes().FirstOrDefault(x => x.FullName?.Contains(nameof(CadDataFiler)) ?? false);
        // A missing assembly and a missing type both end in this same NullReferenceException.
        if (filerType == null)
            throw new NullReferenceException();
        return filerType;
    }
    internal static IDataObjectFiler CreateOldFiler(IntPtr filer)
    {
        // Activator.CreateInstance uses the type's public parameterless constructor; if the
        // created object does not implement IDataObjectFiler, the as-cast yields null and the
        // check below throws.
        var outputFiler = Activator.CreateInstance(GetFilerType()) as IDataObjectFiler;
        if (outputFiler == null)
            throw new NullReferenceException();
        // The native pointer reaches the new object only through this SetFiler call, made after
        // construction has finished.
        outputFiler.SetFiler(filer);
        return outputFiler;
    }
}
