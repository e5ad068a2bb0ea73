/*
 * Wraps a native array pointer and its ArrType. Dispose and the finalizer both call
 * ReleaseUnmanagedResources, and Dispose then suppresses finalization.
 */
using System;

namespace Prisarix.Cad.Impl.Interop.ARRT;

public sealed partial class UnmanagedArrWrapper : IDisposable
{
    private nint _ptr;
    private readonly ArrType _arrType;

    internal UnmanagedArrWrapper(nint ptr, ArrType arrType)
    {
        _ptr = ptr;
        _arrType = arrType;
    }

    #region IDisposable Members

    ~UnmanagedArrWrapper() => ReleaseUnmanagedResources();

    public void Dispose()
    {
        ReleaseUnmanagedResources();
        GC.SuppressFinalize(this);
    }

    #endregion
}
