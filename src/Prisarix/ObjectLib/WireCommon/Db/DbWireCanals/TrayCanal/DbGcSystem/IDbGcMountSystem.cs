/*
 * A tray mount system that is a composite tree item and a database kit, raises property changes,
 * and exposes its stand utility set.
 */
using Prisarix.Data.Database_kits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.Studio.Tree;
using System.ComponentModel;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem
{
    public interface IDbGcMountSystem : IItemComposite, INotifyPropertyChanged, IDbKit
    {
        IDbScsGutterUtilitySet Stand { get; }
    }
}
