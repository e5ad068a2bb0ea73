/*
 * Adds a property-grid button that lets the user pick a mount system for the selected traces. The
 * click handler drops out quietly if the event, its object list, the first trace's canal or the
 * data source is missing. It uses the first IScsTrace's canal to set up the selection dialog. The
 * chosen system is then applied to the canal of every selected ScsTrace, and each of those traces
 * is re-groomed.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using Prisarix.Collections;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.SCS
{
    internal sealed class ScsTraceMenu : IPropertyGridMenuProvider
    {
        List<PropertyGridButtonCommandItem> IPropertyGridMenuProvider.GetToolStripItems(List<object> objs)
        {
            // Builds a new list, button and click subscription on every call.
            List<PropertyGridButtonCommandItem> list = [];
            PropertyGridButtonCommandItem item = new("_selectCanalButton", PlatformLocalizationDictionary.SelectMountSystem, Data.Images.ContainCanalGlyph);
            item.Click += SelectCanalButtonClick;
            list.Add(item);
            return list;
        }

        private void SelectCanalButtonClick(object sender, PropertyGridButtonEventArg eventArgs)
        {
            // Each guard below returns without a message, so a click with nothing usable does
            // nothing.
            if (eventArgs is null)
            {
                return;
            }

            if (eventArgs.Objects.IsEmpty())
            {
                return;
            }

            // Only the first selected trace sets up the dialog; the rest are handled in the loop
            // below.
            IScsTrace scsTrace = eventArgs.GetFirst<IScsTrace>();

            if (scsTrace?.Canal is null)
            {
                return;
            }

            IDataSource ds = Data.AddIn.GetActiveSource(typeof(DbCanalMountSystem));

            if (ds is null)
            {
                return;
            }

            int canalId = scsTrace.Canal.DbId;
            // DbRef can be null, and then the dialog opens without the current canal's type and
            // id.
            Type canalType = scsTrace.Canal.DbRef?.GetType();
            IDataObject item;

            if (canalType is not null)
            {
                item = ds.UserSelect(
                      [typeof(DbCcMountSystem),
                 typeof(DbGcMountSystem),
                 typeof(DbTbMountSystem)],
                      canalType,
                      canalId
                );
            }
            else
            {
                item = ds.UserSelect(
                    [typeof(DbCcMountSystem),
                 typeof(DbGcMountSystem),
                 typeof(DbTbMountSystem)]
                );
            }

            // Covers a cancelled dialog (null) and a selection that is not a DbCanalMountSystem.
            if (item is null || item.Object is not DbCanalMountSystem)
            {
                return;
            }

            // Only objects of the concrete ScsTrace type are updated, and traces without a canal
            // are skipped.
            foreach (ScsTrace i in eventArgs.Objects.OfType<ScsTrace>())
            {
                IScsCanal canal = i.Canal;

                if (canal == null)
                {
                    continue;
                }

                // If LinkService is null the mount system is not set, but UpdateGrooming still
                // runs.
                GroomingItem.LinkService?.SetMountSystem(
                    (DbCanalMountSystem)item.Object,
                    canal);

                i.UpdateGrooming();
            }
        }
    }
}
