using System;
using System.Collections.Generic;
using Prisarix.Cad.Impl.Interop.ARRT;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl;

/// <summary>
/// A native array of points that the engine owns and hands to a callback: points added here go
/// into that array, which is how a callback gives points back to the engine.
/// </summary>
internal sealed class PointArrayWrapper
{
    private readonly IntPtr _arrPtr;

    public PointArrayWrapper(IntPtr arrPtr)
    {
        if (arrPtr == IntPtr.Zero)
            throw new ArgumentNullException(nameof(arrPtr));
        _arrPtr = arrPtr;
    }

    public void Add(Point3d point)
    {
        InteropArr.ArrAddPoint3d(_arrPtr, point);
    }

    public void AddRange(IEnumerable<Point3d> points)
    {
        Guard.ThrowIf.Argument.IsNull(points, nameof(points));
        foreach (var point in points)
            Add(point);
    }
}
