/*
 * Routes sync between space items and drawing objects to registered synchronizers. Drawing lookups
 * go by item type, and read-back lookups go by the exact runtime type of the drawing object.
 * SynchronizeToDwg deletes every DbDwgElement in the current document. It then draws each item
 * that has a synchronizer. SynchronizeToDb feeds moved objects to their synchronizers and saves
 * the space once if any reports a change.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.DbDwgObjects;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.Space;
using Prisarix.Utils;

namespace Prisarix.CAE.CadCommand.Commands.DbDwgEditor;

[Component]
public class SpaceSessionEditorController : ISpaceSessionEditorController
{
    private readonly IAcadNetFactory _netFactory;
    private readonly Dictionary<Type, IDbDwgObjectSynchronizer> _synchronizersToDb = new();
    private readonly Dictionary<DbSpaceItemType, IDbDwgObjectSynchronizer> _synchronizersToDwg = new();

    public SpaceSessionEditorController(IAcadNetFactory netFactory,
        IReadOnlyList<IDbDwgObjectSynchronizer> objectSynchronizers)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        _netFactory = netFactory;

        // Each synchronizer needs a unique DbType and DwgType, because Dictionary.Add throws on a
        // duplicate key.
        foreach (IDbDwgObjectSynchronizer synchronizer in objectSynchronizers)
        {
            _synchronizersToDwg.Add(synchronizer.DbType, synchronizer);
            _synchronizersToDb.Add(synchronizer.DwgType, synchronizer);
        }
    }

    public void SynchronizeToDwg(SpaceEditorSession session)
    {
        Guard.ThrowIf.Argument.IsNull(session, nameof(session));
        // The drawing is cleared before the space is checked, so a collected space leaves an empty
        // drawing.
        ClearAll();

        IAcadNet net = _netFactory.NewNet();

        if (!session.DbSpaceReference.TryGetTarget(out IDbSpace space))
            return;

        foreach (IDbSpaceItem spaceItem in space.Items)
        {
            // Items whose type has no synchronizer are not drawn.
            if (!_synchronizersToDwg.TryGetValue(spaceItem.ItemType, out IDbDwgObjectSynchronizer synchronizer))
                continue;

            Guard.ThrowIf.Variable.IsNull(synchronizer, nameof(synchronizer));
            synchronizer.MoveDataToDwg(net, session, spaceItem);
        }
    }

    public void SynchronizeToDb(SpaceEditorSession session, GlobalId[] dwgObjectIds)
    {
        Guard.ThrowIf.Argument.IsNull(dwgObjectIds, nameof(dwgObjectIds));
        Guard.ThrowIf.Argument.IsNull(session, nameof(session));

        IAcadNet net = _netFactory.NewNet();
        bool needSave = false;

        foreach (GlobalId dwgObjectId in dwgObjectIds)
        {
            if (net.OpenObject(dwgObjectId) is not IAcadNode acadObject)
                continue;

            // The match is on the exact runtime type, so a subclass of a registered drawing type
            // is skipped.
            if (!_synchronizersToDb.TryGetValue(acadObject.GetType(), out IDbDwgObjectSynchronizer synchronizer))
                continue;

            Guard.ThrowIf.Variable.IsNull(synchronizer, nameof(synchronizer));

            bool synchronized = synchronizer.MoveDataToDb(session, acadObject);
            // For example, results of false, true, false give needSave true and one save after the
            // loop.
            needSave |= synchronized;
        }

        if (needSave && session.DbSpaceReference.TryGetTarget(out IDbSpace space)) 
            space.SaveSpace();
    }

    private void ClearAll()
    {
        IAcadNet net = _netFactory.NewNet();
        net.LoadCurrentDocument();

        // Only DbDwgElement nodes are removed. Other drawing content stays.
        foreach (DbDwgElement dwgElement in net.GetNodes<DbDwgElement>())
            dwgElement.Delete();
    }
}
