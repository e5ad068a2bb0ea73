/*
 * Wraps native typed arrays from CwCenterCore.dll. Each array is created with a type code, filled
 * one element at a time through a per-type add function, and read back with a size call followed
 * by per-index get calls. The generic helpers take one of those add or get functions as a
 * delegate, so a single loop serves every element type. The typed structs hold only the native
 * pointer. PushToNewArr creates and fills a new array and records its pointer, while PushToRealArr
 * and GetFrom work on whatever pointer the struct already holds.
 */
using Prisarix.Acad;
using Prisarix.Cad.Impl.Interop.String;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Prisarix.Cad.Impl.Interop.ARRT;

/// <summary>
/// Creation, deletion and size calls take the ArrType as an int. The Add and Get functions carry no
/// type code, so the caller chooses the one that matches the array's element type.
/// </summary>
internal static class InteropArr
{
    /// <summary>
    /// Returns the native array pointer. The same type code is passed again to ArrGetSize and
    /// ArrDelete for that pointer.
    /// </summary>
    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr ArrNew(int arrType);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrDelete(IntPtr ptr, int arrType);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int ArrGetSize(IntPtr ptr, int arrType);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void ArrSetSize(IntPtr ptr, int arrType, int arrSize);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddInt(IntPtr arrPtr, int val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int ArrGetInt(IntPtr arrPtr, int index);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddBool(IntPtr arrPtr, bool val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool ArrGetBool(IntPtr arrPtr, int index);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddShort(IntPtr arrPtr, short val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern short ArrGetShort(IntPtr arrPtr, int index);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddDouble(IntPtr arrPtr, double val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double ArrGetDouble(IntPtr arrPtr, int index);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddString(IntPtr arrPtr, string val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern InteropString ArrGetString(IntPtr arrPtr, int index);

    /// <summary>
    /// On the managed side the Long variants carry a 32-bit int. ArrAddLongEx and ArrGetLongEx
    /// below adapt them to C# long.
    /// </summary>
    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddLong(IntPtr arrPtr, int val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int ArrGetLong(IntPtr arrPtr, int index);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddHandle(IntPtr arrPtr, HandleId val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern HandleId ArrGetHandle(IntPtr arrPtr, int index);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddObjectId(IntPtr arrPtr, ObjectId val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ObjectId ArrGetObjectId(IntPtr arrPtr, int index);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddGlobalId(IntPtr arrPtr, GlobalId val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern GlobalId ArrGetGlobalId(IntPtr arrPtr, int index);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddReferenceId(IntPtr arrPtr, ReferenceId val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ReferenceId ArrGetReferenceId(IntPtr arrPtr, int index);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddPoint3d(IntPtr arrPtr, Point3d val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Point3d ArrGetPoint3d(IntPtr arrPtr, int index);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ArrAddVector3d(IntPtr arrPtr, Point3d val);

    [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Point3d ArrGetVector3d(IntPtr arrPtr, int index);

    /// <summary>
    /// Fetches the native string wrapper at index and converts it to a managed string through
    /// InteropString.GetString.
    /// </summary>
    internal static string ArrGetStringEx(IntPtr arrPtr, int index)
    {
        return ArrGetString(arrPtr, index).GetString(false);
    }

    /// <summary>
    /// Narrows val to int with an explicit cast, because ArrAddLong takes an int. Only values
    /// within int range reach the native array unchanged; for example, 5 arrives as 5.
    /// </summary>
    internal static void ArrAddLongEx(IntPtr arrPtr, long val)
    {
        ArrAddLong(arrPtr, (int)val);
    }

    /// <summary>
    /// The int from ArrGetLong widens to long implicitly and without loss.
    /// </summary>
    internal static long ArrGetLongEx(IntPtr arrPtr, int index)
    {
        return ArrGetLong(arrPtr, index);
    }

    // ------------------------------------------- helpers -----------------------------------

    internal static void SetFrom<T>(List<T> arr, IntPtr arrPtr, ArrType type, Action<IntPtr, T> addToArr)
    {
        // A zero pointer means there is no native array to append to, so this throws before any
        // add call. A null list, by contrast, is treated as nothing to add.
        if (IntPtr.Zero == arrPtr) {
            throw new NullReferenceException();
        }

        if (arr != null) {
            // Each element goes through addToArr in list order. Nothing here clears the native
            // array first, so items already in it stay.
            for (var i = 0; i < arr.Count; i++) {
                addToArr(arrPtr, arr[i]);
            }
        }
    }

    /// <summary>
    /// Reads the size once, then calls getFromArr for indices 0 to size-1. For a size of 3 it calls
    /// with 0, 1 and 2 and returns a three-element list in that order.
    /// </summary>
    internal static List<T> GetFrom<T>(IntPtr arrPtr, ArrType type, Func<IntPtr, int, T> getFromArr)
    {
        var ptr = arrPtr;

        var lst = new List<T>();
        var size = ArrGetSize(ptr, (int)type);
        // Presizing the capacity avoids regrowth while exactly size elements are added.
        lst.Capacity = size;
        for (var i = 0; i < size; i++) {
            lst.Add(getFromArr(ptr, i));
        }

        return lst;
    }

    /// <summary>
    /// Creates a native array of arrType and returns its pointer through arrPtr. It appends arr's
    /// elements when arr is not null, then wraps the pointer and type in an UnmanagedArrWrapper.
    /// With a null list the new array stays empty.
    /// </summary>
    public static UnmanagedArrWrapper PushToNewArr<T>(List<T> arr, out IntPtr arrPtr, ArrType arrType, Action<IntPtr, T> addToArr)
    {
        arrPtr = ArrNew((int)arrType);

        if (arr != null) {
            SetFrom(arr, arrPtr, arrType, addToArr);
        }

        return new UnmanagedArrWrapper(arrPtr, arrType);
    }
}

/// <summary>
/// Binds the bool add and get functions and ArrType.Bool to a single pointer field. The structs
/// below repeat this shape for double, GlobalId, HandleId and int elements.
/// </summary>
internal struct InteropBoolArr
{
    /// <summary>
    /// Stays zero until PushToNewArr sets it, unless the struct arrives already filled from native
    /// code. Because this is a struct, the pointer is stored only in the instance the call was made
    /// on, and copies taken earlier keep the old value.
    /// </summary>
    private IntPtr _ptr;

    public UnmanagedArrWrapper PushToNewArr(List<bool> arr = null)
    {
        return InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddBool);
    }

    /// <summary>
    /// Appends to the array _ptr already points at. It throws NullReferenceException when _ptr is
    /// still zero.
    /// </summary>
    public void PushToRealArr(List<bool> arr)
    {
        InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddBool);
    }

    private ArrType ArrType => ArrType.Bool;

    public List<bool> GetFrom()
    {
        return InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetBool);
    }
}

internal struct InteropDoubleArr
{
    private IntPtr _ptr;

    public UnmanagedArrWrapper PushToNewArr(List<double> arr = null)
    {
        return InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddDouble);
    }

    public void PushToRealArr(List<double> arr)
    {
        InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddDouble);
    }

    private ArrType ArrType => ArrType.Double;

    public List<double> GetFrom()
    {
        return InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetDouble);
    }
}

internal struct InteropGlobalIdArr
{
    private IntPtr _ptr;

    public UnmanagedArrWrapper PushToNewArr(List<GlobalId> arr = null)
    {
        return InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddGlobalId);
    }

    public void PushToRealArr(List<GlobalId> arr)
    {
        InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddGlobalId);
    }

    private ArrType ArrType => ArrType.GlobalId;

    public List<GlobalId> GetFrom()
    {
        return InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetGlobalId);
    }
}

internal struct InteropHandleArr
{
    private IntPtr _ptr;

    public UnmanagedArrWrapper PushToNewArr(List<HandleId> arr = null)
    {
        return InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddHandle);
    }

    public void PushToRealArr(List<HandleId> arr)
    {
        InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddHandle);
    }

    private ArrType ArrType => ArrType.Handle;

    public List<HandleId> GetFrom()
    {
        return InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetHandle);
    }
}

/// <summary>
/// This is the only typed struct in this file declared public; the others are internal.
/// </summary>
public struct InteropIntArr
{
    private IntPtr _ptr;

    public UnmanagedArrWrapper PushToNewArr(List<int> arr = null)
    {
        return InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddInt);
    }

    public void PushToRealArr(List<int> arr)
    {
        InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddInt);
    }

    private ArrType ArrType => ArrType.Int;

    public List<int> GetFrom()
    {
        return InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetInt);
    }
}
