/*
 * Reshapes stored mount systems that still carry a post child into the stand-and-plains structure.
 * For each such object it keeps its post and shelf, clears the children, assigns a stand, copies
 * the shelf's gutter configuration and gutter into the first plain's gutter and saves the object
 * back. Objects without a post, or left without plains, are not saved.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.Reflection;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;

public sealed class DbGcMountSystemConverter : IDbConverter
{
    #region Implementation of IDbConverter

    public void Convert(IDataTypedSource dataTypedSource)
    {
        DbScsGutterUtilitySet stand = null;
        foreach (var dataObject in dataTypedSource.DataObjects)
        {
            var groundCanal = ((IItemObject)dataObject).Object as DbGcMountSystem;
            if (groundCanal.Post == null)
            {
                continue;
            }

            var gutter = groundCanal.Post;
            var shelf = groundCanal.Shelf;
            // Post and Shelf are child lookups, so they are captured before the children are
            // cleared.
            groundCanal.Children.Clear();
            if (gutter.Post == null)
            {
                // The new stand is created once per Convert call and shared by every later object
                // whose post has none.
                stand ??= ((IItemObject)dataTypedSource.DataSource.DataTypedSources[typeof(DbScsGutterUtilitySet)].AddNewDataObject()).Object as DbScsGutterUtilitySet;
                groundCanal.Stand = stand;
            }
            else
            {
                groundCanal.Stand = gutter.Post;
            }

            var plains = groundCanal.Plains;
            if (plains.Count == 0)
            {
                // With no plains there is nowhere to copy the shelf's gutter, so the object is
                // skipped without saving.
                continue;
            }

            var mountSystemGutterPlain = plains[0];
            if (shelf?.Gutter != null)
            {
                var moutnGutter = mountSystemGutterPlain.GetChild<DbGcSystemGutter>();
                moutnGutter.Configuration = shelf.Gutter.GutterConfig;
                moutnGutter.Gutter = shelf.Gutter.Gutter;
            }
            ((IItemObject)dataObject).SaveObject(groundCanal);
        }
    }

    public int PriorityLevel => 2;

    #endregion
}
