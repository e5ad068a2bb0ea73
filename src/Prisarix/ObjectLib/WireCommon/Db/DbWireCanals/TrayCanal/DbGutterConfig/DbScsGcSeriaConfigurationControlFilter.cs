/*
 * Sets up the tree view used when a gutter series configuration is edited. The public Filter
 * checks its arguments and the object's type, then the private overload hooks an expand filter and
 * a visibility filter onto the control's tree. The configuration is kept in a field that the
 * visibility filter reads each time it is called.
 */
using Prisarix.Data.Forms;
using Prisarix.Data.Forms.WPF;
using Prisarix.Studio.Tree;
using Guard;
using System;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    [FilterControl(typeof(DbScsGcSeriaConfigiration))]
    public sealed class DbScsGcSeriaConfigurationControlFilter : IFilterControlProvider
    {
        public void Filter(IDbPropertyCustomControl customControl, Object dbObject)
        {
            Guard.ThrowIf.Argument.IsNull(customControl, nameof(customControl));
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

            var config = dbObject as IDbScsGcSeriaConfigiration;
            Guard.ThrowIf.Variable.IsNull(config, "dbScsGcSeriaConfigiration");

            Filter(customControl, config!);
        }

        private void Filter(IDbPropertyCustomControl customControl, IDbScsGcSeriaConfigiration configiration)
        {
            var configControl = customControl as IKitStructViewer;
            // Controls that are not IKitStructViewer, or have no tree, are left untouched and the
            // stored configuration is not replaced.
            if (configControl?.TreeControl == null)
            {
                return;
            }

            _configiration = configiration;
            // ExpandFilter yields false for direct children of a configuration and true for every
            // other item.
            configControl.TreeControl.ExpandFilter = item => !(item.Parent is DbScsGcSeriaConfigiration);
            configControl.TreeControl.VisibilityFilter = VisibilityFiter;
        }

        private bool VisibilityFiter(IItem item)
        {
            // With IsShowVisibleFittings off every item passes; with it on, only DbGcMsPart items
            // whose IsEnabled is false are hidden.
            if (!_configiration.IsShowVisibleFittings)
            {
                return true;
            }

            var part = item as DbGcMsPart;
            return part == null || part.IsEnabled;
        }

        /// <summary>
        /// Last configuration passed to the private Filter; the visibility filter reads it at call
        /// time, so every tree this instance has set up follows the most recent one.
        /// </summary>
        private IDbScsGcSeriaConfigiration _configiration;
    }
}
