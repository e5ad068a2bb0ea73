/*
 * Typed wrappers over native arrays, one struct per element type. Each pairs a native pointer with
 * an ArrType and the matching InteropArr add or get callback. PushToNewArr creates a native array
 * from the list, stores its pointer in _ptr and returns an UnmanagedArrWrapper. PushToRealArr
 * refills the array that _ptr already points to, and GetFrom reads it back into a new list.
 * PushToNewArr must run first on the same instance: _ptr starts as zero, and because these are
 * structs, a copy keeps its own _ptr.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl.Interop.ARRT;

// ReSharper disable once InconsistentNaming
internal struct InteropLongArr
{
    /// <summary>
    /// Stays zero until PushToNewArr assigns it through the out argument.
    /// </summary>
    private nint _ptr;

    /// <summary>
    /// arr may be null; it is handed to InteropArr.PushToNewArr as it is.
    /// </summary>
    public UnmanagedArrWrapper PushToNewArr([CanBeNull] List<long>? arr = null) =>
        InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddLongEx);

    public void PushToRealArr(List<long> arr) => InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddLongEx);

    /// <summary>
    /// Unlike in the other structs, ArrType is public here.
    /// </summary>
    public ArrType ArrType => ArrType.Long;

    public List<long> GetFrom() => InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetLongEx);
}

// ReSharper disable once InconsistentNaming
internal struct InteropObjectIdArr
{
    private nint _ptr;

    public UnmanagedArrWrapper PushToNewArr([CanBeNull] List<ObjectId>? arr = null) =>
        InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddObjectId);

    public void PushToRealArr(List<ObjectId> arr) => InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddObjectId);

    private ArrType ArrType => ArrType.ObjectId;

    public List<ObjectId> GetFrom() => InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetObjectId);
}

// ReSharper disable once InconsistentNaming
internal struct InteropPoint3dArr
{
    private nint _ptr;

    public UnmanagedArrWrapper PushToNewArr([CanBeNull] List<Point3d>? arr = null) =>
        InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddPoint3d);

    public void PushToRealArr(List<Point3d> arr) => InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddPoint3d);

    private ArrType ArrType => ArrType.Point3D;

    public List<Point3d> GetFrom() => InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetPoint3d);
}

// ReSharper disable once InconsistentNaming
internal struct InteropReferenceIdArr
{
    private nint _ptr;

    public UnmanagedArrWrapper PushToNewArr([CanBeNull] List<ReferenceId>? arr = null) =>
        InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddReferenceId);

    public void PushToRealArr(List<ReferenceId> arr) => InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddReferenceId);

    private ArrType ArrType => ArrType.ReferenceId;

    public List<ReferenceId> GetFrom() => InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetReferenceId);
}

// ReSharper disable once InconsistentNaming
internal struct InteropShortArr
{
    private nint _ptr;

    public UnmanagedArrWrapper PushToNewArr([CanBeNull] List<short>? arr = null) =>
        InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddShort);

    public void PushToRealArr(List<short> arr) => InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddShort);

    public List<short> GetFrom() => InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetShort);

    private ArrType ArrType => ArrType.Short;
}

// ReSharper disable once InconsistentNaming
internal struct InteropStringArr
{
    private nint _ptr;

    public UnmanagedArrWrapper PushToNewArr([CanBeNull] List<string>? arr = null) =>
        InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddString);

    public void PushToRealArr(List<string> arr) => InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddString);

    private ArrType ArrType => ArrType.String;

    /// <summary>
    /// Asks the native side for the array size without copying any elements.
    /// </summary>
    public int Count => InteropArr.ArrGetSize(_ptr, (int)ArrType);

    public List<string> GetFrom() => InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetStringEx);
}

// ReSharper disable once InconsistentNaming
internal struct InteropVector3dArr
{
    private nint _ptr;

    /// <summary>
    /// Vectors are carried as Point3d values, tagged ArrType.Vector3D and moved with the vector
    /// callbacks.
    /// </summary>
    public UnmanagedArrWrapper PushToNewArr([CanBeNull] List<Point3d>? arr = null) =>
        InteropArr.PushToNewArr(arr, out _ptr, ArrType, InteropArr.ArrAddVector3d);

    public void PushToRealArr(List<Point3d> arr) => InteropArr.SetFrom(arr, _ptr, ArrType, InteropArr.ArrAddVector3d);

    private ArrType ArrType => ArrType.Vector3D;

    public List<Point3d> GetFrom() => InteropArr.GetFrom(_ptr, ArrType, InteropArr.ArrGetVector3d);
}
