/*
 * Ties a space to the drawing database opened for editing it. The space is held weakly, so once it
 * is collected GetSpaceItem returns null and syncs skip it. DatabasePtr is captured once and used
 * as the lookup key.
 */
using System;
using System.Linq;
using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.CAE.Db.Space;

namespace Prisarix.CAE.CadCommand.Commands.DbDwgEditor;

public sealed class SpaceEditorSession
{
    public SpaceEditorSession(CadDatabasePtr database, IDbSpace spaceObject)
    {
        Guard.ThrowIf.Argument.IsNull(spaceObject, nameof(spaceObject));

        DbSpaceReference = new WeakReference<IDbSpace>(spaceObject);
        Database = database;
        DatabasePtr = database.CadDatabase.GetDatabase();
        Id = spaceObject.SpaceId;
    }

    public SpaceId Id { get; set; }
    public WeakReference<IDbSpace> DbSpaceReference { get; }
    private CadDatabasePtr Database { get; }
    public IntPtr DatabasePtr { get; }

    public IDbSpaceItem GetSpaceItem(int spaceId)
    {
        if (!DbSpaceReference.TryGetTarget(out IDbSpace dbSpace))
            return null;

        // Matches the integer item id that drawing elements store as SpaceId. Returns null when no
        // item matches.
        return dbSpace.Items.FirstOrDefault(item => item.ItemId.GetId() == spaceId);
    }
}
