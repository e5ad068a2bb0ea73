using System;
using System.Threading;

namespace Prisarix.Scaffolding;

/// <summary>
/// A base for classes that own managed resources: <see cref="Dispose"/> runs
/// <see cref="FreeManagedResources"/> once, however many times and from however many threads it is called.
/// </summary>
public abstract class Disposable : IDisposable
{
    private int _disposed;

    /// <summary>
    /// Whether <see cref="Dispose"/> has been called.
    /// </summary>
    protected bool IsDisposed => Volatile.Read(ref _disposed) != 0;

    /// <summary>
    /// Frees the managed resources on the first call; later calls do nothing.
    /// </summary>
    public void Dispose()
    {
        if (Interlocked.Exchange(ref _disposed, 1) != 0)
            return;

        FreeManagedResources();
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Frees what the object owns. Runs once, from the first <see cref="Dispose"/>.
    /// </summary>
    protected virtual void FreeManagedResources()
    {
    }

    /// <summary>
    /// Throws <see cref="ObjectDisposedException"/> when the object has been disposed.
    /// </summary>
    protected void ThrowIfDisposed()
    {
        if (IsDisposed)
            throw new ObjectDisposedException(GetType().FullName);
    }
}
