/*
 * Specializes the trace item for wire trace segments and attaches a property-grid menu with two
 * buttons. One button lets the user pick a mount system from the database and applies it to the
 * canal of every selected item. The other replaces each selected segment's canal with a fresh
 * default, or resets the binding for vertical structure segments. Both handlers then recompute
 * grooming and redraw each affected segment.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.Acad;
using Prisarix.Studio.Forms;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;


namespace Prisarix.SCS
{
    /// <summary>
    /// Элемент для отображения трассы
    /// </summary>
    /// <typeparam name="T">Тип СК</typeparam>
    [PropertyGridMenuProvider(typeof(ScsCanalWrapperMenu))]
    public sealed class ScsWireTraceSegmentItem<T>: ScsCanalTraceItem<T> where T: IAcadObject, IScsWireTraceSegment
    {
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="trace">Сегмент трассы</param>
        public ScsWireTraceSegmentItem(T trace): base(trace)
        {

        }
    }

    internal sealed class ScsCanalWrapperMenu : IPropertyGridMenuProvider
    {
        List<PropertyGridButtonCommandItem> IPropertyGridMenuProvider.GetToolStripItems(List<object> objs)
        {
            Guard.ThrowIf.Argument.IsNull(objs, nameof(objs));
            var result = new List<PropertyGridButtonCommandItem>();
            // New buttons and handler subscriptions are created on every call, one pair per menu
            // request.
            var button1 = new PropertyGridButtonCommandItem("_selectCanalButton",
                PlatformLocalizationDictionary.SelectEquipmentMenu, Data.Images.Search);
            var button2 = new PropertyGridButtonCommandItem("_resetCanalButton",
                PlatformLocalizationDictionary.ResetToDefault, Data.Images.Reverse);
            button1.Click += SelectCanalButtonClick;
            button2.Click += ResetCanalButtonClick;

            result.Add(button1);
            result.Add(button2);
            return result;
        }

        private void SelectCanalButtonClick(object sender, PropertyGridButtonEventArg eventArgs)
        {
            if (eventArgs.Objects.Count == 0)
            {
                return;
            }

            // Only the first selected item's canal feeds the selection dialog; the chosen result
            // is still applied to all selected items.
            var first = eventArgs.GetFirst<IScsCanalTraceItem>();
            if (first?.WireTraceSegment == null)
            {
                return;
            }
            // Without an active data source for DbCanalMountSystem, the click does nothing.
            var dataSource = Data.AddIn.GetActiveSource(typeof(DbCanalMountSystem));
            if (dataSource == null)
            {
                return;
            }

            // A canal without a database id gives -1. dbRef is the runtime type of the canal's
            // current database reference, or null if there is none.
            var dbId = (first.WireTraceSegment.Canal as IDbIdProvider)?.DbId ?? -1;
            var dbRef = (first.WireTraceSegment.Canal as IAcadObject)?.DbRef?.GetType();

            IDataObject dataObject;
            // When the current canal has a database reference, its type and id are passed to the
            // dialog along with the three allowed mount-system types.
            if (dbRef != null)
            {
                dataObject = dataSource.UserSelect(
                    new[]
                    {
                        typeof(DbCcMountSystem), typeof(DbGcMountSystem), typeof(DbTbMountSystem)
                    }, dbRef, dbId);
            }
            else
            {
                dataObject = dataSource.UserSelect(new[]
                {
                    typeof(DbCcMountSystem), typeof(DbGcMountSystem), typeof(DbTbMountSystem)
                });
            }

            // A cancelled dialog, or a record that is not a DbCanalMountSystem, ends the handler
            // without changes.
            if (dataObject == null || dataObject.Object is not DbCanalMountSystem canalObject)
            {
                return;
            }

            // Items without a wire trace segment or without a canal are skipped. The rest all
            // receive the same chosen mount system.
            foreach (var item in eventArgs.Objects.OfType<IScsCanalTraceItem>())
            {
                var canal = item.WireTraceSegment?.Canal;
                if (canal == null)
                {
                    continue;
                }

                // If LinkService is null, no mount system is set, but grooming and the view are
                // still refreshed.
                GroomingItem.LinkService?.SetMountSystem(canalObject, canal);
                // Grooming must be recomputed after the link changes so the redraw reflects the
                // new mount system.
                item.WireTraceSegment?.UpdateGrooming();
                if (item.WireTraceSegment is IObjectView translate)
                {
                    translate.UpdateView(false);
                }
            }
        }

        private static void ResetCanalButtonClick(object sender, PropertyGridButtonEventArg eventArgs)
        {
            if (eventArgs.Objects.Count == 0)
            {
                return;
            }

            foreach (var item in eventArgs.Objects.OfType<IScsCanalTraceItem>())
            {
                var traceSegment = item.WireTraceSegment;
                if (traceSegment != null)
                {
                    // Vertical structure segments use their own reset. Every other segment instead
                    // swaps its canal for a newly created ScsCanal.
                    if (traceSegment is ScsVerticalStructSegment verticalStruct)
                    {
                        verticalStruct.ResetCanalBinding();
                    }
                    else
                    {
                        var oldCanal = traceSegment.Canal;
                        if (oldCanal == null)
                        {
                            continue;
                        }

                        // The new canal is created on the segment's paperId. If the factory does
                        // not return an ScsCanal, the old canal stays attached.
                        if (traceSegment.Net.ObjectFactory.CreateDo(typeof(ScsCanal), traceSegment.AcId.paperId) is ScsCanal newCanal)
                        {
                            traceSegment.RemoveChild(oldCanal);
                            traceSegment.AddChild(newCanal);
                        }
                    }

                    // Runs for every non-null segment that was not skipped, including vertical
                    // structures and segments where canal creation yielded nothing.
                    traceSegment.UpdateGrooming();
                    if (traceSegment is IObjectView translate)
                    {
                        translate.UpdateView(false);
                    }
                }
            }
        }
    }
}
