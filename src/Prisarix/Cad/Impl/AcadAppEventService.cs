/*
 * Relays AutoCAD application lifecycle notifications to subscribers. Each On* method raises the
 * matching event, so whoever receives the host callbacks can pass them to any number of handlers.
 * When no handler is attached, nothing happens.
 */
using System;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl;

/// <summary>
/// Сервис событий приложения AutoCAD.
/// </summary>
[Component]
public sealed class AcadAppEventService : IAcadAppEventService
{
    /// <inheritdoc />
    public event Action? BeginQuit;
    
    /// <inheritdoc />
    public event Func<bool>? BeforeBeginQuit;

    /// <inheritdoc />
    public event Action? LastDocToBeClosed;
    
    /// <inheritdoc />
    public event Action? FirstDocToBeOpened;

    /// <inheritdoc />
    public event Action<nint, nint>? DocToBeDestroyed;

    /// <inheritdoc />
    public void OnBeginQuit()
    {
        BeginQuit?.Invoke();
    }

    /// <inheritdoc />
    public bool OnBeforeBeginQuit()
    {
        // With no handler attached, this returns false. When several handlers are attached to this
        // Func<bool> event, only the last invoked handler's return value comes back.
        return BeforeBeginQuit?.Invoke() ?? false;
    }

    /// <inheritdoc />
    public void OnLastDocToBeClosed()
    {
        LastDocToBeClosed?.Invoke();
    }

    /// <inheritdoc />
    public void OnFirstDocToBeOpened()
    {
        FirstDocToBeOpened?.Invoke();
    }

    /// <inheritdoc />
    public void OnDocToBeDestroyed(nint document, nint database)
    {
        DocToBeDestroyed?.Invoke(document, database);
    }
}
