using System;
using Prisarix.Acad;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Старт-расширение: при открытии первого документа восстанавливает доступ АИ к проекту через <see cref="RestoreAccess"/>.
/// </summary>
[Component]
public sealed class AiBridgeExtension : IExtension
{
    private readonly IExternalAccess _access;
    private readonly IAcadAppEventService _appEvents;
    private readonly IBridgeLogs _logs;

    public AiBridgeExtension(IExternalAccess access, IAcadAppEventService appEvents, IBridgeLogs logs)
    {
        Guard.ThrowIf.Argument.IsNull(access, nameof(access));
        Guard.ThrowIf.Argument.IsNull(appEvents, nameof(appEvents));
        Guard.ThrowIf.Argument.IsNull(logs, nameof(logs));
        _access = access;
        _appEvents = appEvents;
        _logs = logs;
    }

    public void OnConnect(IStudio studio)
    {
    }

    /// <summary>
    /// Subscribes only; restore runs later, when the first document is about to open, so startup
    /// does not depend on project state.
    /// </summary>
    public void OnStartUp(IStudio studio) => _appEvents.FirstDocToBeOpened += RestoreAccess;

    public void OnAddInsUpdate(IStudio studio, IPlugIn plugIn)
    {
    }

    public void OnShutDown(IStudio studio)
    {
    }

    public void OnDisconnect(IStudio studio)
    {
    }

    /// <summary>Восстанавливает доступ при старте. При ошибке регистрирует ее в журнале, открытие документа не прерывается.</summary>
    private void RestoreAccess()
    {
        // Any exception is logged and swallowed so a failed restore never stops the document from
        // opening.
        try
        {
            _access.RestoreAtStart();
        }
        catch (Exception exc)
        {
            _logs.Error(exc);
        }
    }
}
