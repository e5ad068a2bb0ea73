/*
 * Opens spaces for editing in their own drawing documents and pushes drawing moves back to the
 * space. Each session is indexed twice, by space id and by native database pointer, and both maps
 * must change together. Activate subscribes to object moves and document destruction, and
 * Deactivate unsubscribes from both. Editing a space that already has a session brings its drawing
 * forward. Otherwise a new document is created and configured. Either way, the space is then
 * redrawn from the database and zoomed.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Module.EventReactor;
using Prisarix.Data;
using Prisarix.ModuleBase;
using Prisarix.Utils;

namespace Prisarix.CAE.CadCommand.Commands.DbDwgEditor;

[Component]
public class SpaceEditorController : CwComponent, ISpaceEditorController
{
    private readonly ICwCadDocService _cadDocService;
    private readonly ICwDatabaseInfo _cwDatabaseInfo;
    private readonly ISpaceSessionEditorController _spaceSessionEditorController;
    private readonly IGeneralEventReactor _eventReactor;
    private readonly IAcadAppEventService _eventService;
    /// <summary>
    /// Lets Edit find an existing session for a space.
    /// </summary>
    private readonly Dictionary<SpaceId, SpaceEditorSession> _activeSessionsBySpaceId = new();
    /// <summary>
    /// Lets event handlers, which only receive a database pointer, find the session.
    /// </summary>
    private readonly Dictionary<IntPtr, SpaceEditorSession> _activeSessionsByDatabase = new();

    public SpaceEditorController(ICwCadDocService cadDocService, ICwDatabaseInfo cwDatabaseInfo,
        ISpaceSessionEditorController spaceSessionEditorController, IGeneralEventReactor eventReactor, IAcadAppEventService eventService)
    {
        Guard.ThrowIf.Argument.IsNull(eventService, nameof(eventService));
        Guard.ThrowIf.Argument.IsNull(eventReactor, nameof(eventReactor));
        Guard.ThrowIf.Argument.IsNull(spaceSessionEditorController, nameof(spaceSessionEditorController));
        Guard.ThrowIf.Argument.IsNull(cwDatabaseInfo, nameof(cwDatabaseInfo));
        Guard.ThrowIf.Argument.IsNull(cadDocService, nameof(cadDocService));

        _cadDocService = cadDocService;
        _cwDatabaseInfo = cwDatabaseInfo;
        _spaceSessionEditorController = spaceSessionEditorController;
        _eventReactor = eventReactor;
        _eventService = eventService;
    }

    public override void Activate()
    {
        _eventReactor.ObjectsMoved += OnObjectsMoved;
        _eventService.DocToBeDestroyed += OnDocToBeDestroyed;
    }

    public override void Deactivate()
    {
        _eventReactor.ObjectsMoved -= OnObjectsMoved;
        _eventService.DocToBeDestroyed -= OnDocToBeDestroyed;
    }

    /// <summary>
    /// Drops the session from both maps, so a later edit of the same space opens a fresh document.
    /// </summary>
    private void OnDocToBeDestroyed(IntPtr document, IntPtr database)
    {
        if (!_activeSessionsByDatabase.TryGetValue(database, out SpaceEditorSession session))
            return;

        Guard.ThrowIf.Variable.IsNull(session, nameof(session));
        _activeSessionsByDatabase.Remove(database);
        _activeSessionsBySpaceId.Remove(session.Id);
    }

    /// <summary>
    /// Only moves in the working database are synced, and only when that database has a session.
    /// Moves in other documents are ignored.
    /// </summary>
    private void OnObjectsMoved(GlobalId[] objectIds)
    {
        CadDatabasePtr database = _cadDocService.WorkingDatabase();

        if (!_activeSessionsByDatabase.TryGetValue(database.CadDatabase.GetDatabase(), out var session))
            return;

        Guard.ThrowIf.Variable.IsNull(session, nameof(session));
        _spaceSessionEditorController.SynchronizeToDb(session, objectIds);
    }

    /// <summary>
    /// Accepts a space itself or a provider with a non-null Space. Anything else is ignored.
    /// </summary>
    public void Edit(IDbObject editObject)
    {
        if (editObject is IDbSpace dbSpace)
        {
            EditSpace(dbSpace);
            return;
        }

        if (editObject is IDbSpaceProvider { Space: { } space })
        {
            EditSpace(space);
        }
    }

    private void EditSpace(IDbSpace spaceObject)
    {
        SpaceEditorSession session = ActivateOrCreate(spaceObject);
        // Redraws on every edit, even for an existing session, because SynchronizeToDwg first
        // deletes every DbDwgElement in the current document.
        _spaceSessionEditorController.SynchronizeToDwg(session);
        _cadDocService.ZoomAll();
    }

    private SpaceEditorSession ActivateOrCreate(IDbSpace editObject)
    {
        if (_activeSessionsBySpaceId.TryGetValue(editObject.SpaceId, out SpaceEditorSession session))
        {
            Guard.ThrowIf.Variable.IsNull(session, nameof(session));
            _cadDocService.ActivateDrawingByDatabasePtr(session.DatabasePtr);
            return session;
        }

        // The new document must become the working one first, because its database is read when
        // the session is built below.
        _cadDocService.AppContextNewDocument(string.Empty);
        _cwDatabaseInfo.SetPaperCadUnit(1);
        _cwDatabaseInfo.SetPaperScale(100);
        _cwDatabaseInfo.SetPaperViewId(ViewsEnum.Top);
        _cadDocService.SetCurDocVisualStyle(CadVisualStyles.Conceptual);

        session = new SpaceEditorSession(_cadDocService.WorkingDatabase(), editObject);
        // Add throws on a duplicate key. The lookup above rules out a duplicate space id.
        _activeSessionsBySpaceId.Add(editObject.SpaceId, session);
        _activeSessionsByDatabase.Add(session.DatabasePtr, session);

        return session;
    }
}
