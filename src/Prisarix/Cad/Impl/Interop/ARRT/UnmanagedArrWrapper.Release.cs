namespace Prisarix.Cad.Impl.Interop.ARRT;

public sealed partial class UnmanagedArrWrapper
{
    /// <summary>
    /// Frees the native array once; the pointer is cleared so a second call does nothing.
    /// </summary>
    private void ReleaseUnmanagedResources()
    {
        if (_ptr == 0)
        {
            return;
        }

        InteropArr.ArrDelete(_ptr, (int)_arrType);
        _ptr = 0;
    }
}
