/*
 * A tree item for a part of a tray mount system that raises property changes and reports whether
 * it is enabled and in use.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.Tree;
using System.ComponentModel;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    public interface IDbGcMsPart : IItem, INotifyPropertyChanged
    {
        bool IsEnabled { get; }

        bool IsUse { get; }
    }
}
