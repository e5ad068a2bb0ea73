/*
 * Supplies two property-grid buttons for vertical structure segments: one lets the user pick a
 * mount system and rebinds the segment's canal to it, the other resets the canal binding. Both
 * handlers act on the first selected segment only and finish by refreshing its title and redrawing
 * the parent's view.
 */
using Images = Prisarix.ObjectLib.WireCommon.Db.Images;
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.Studio.Forms;

namespace Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;

public sealed class ScsVerticalStructSegmentMenuProvider : IPropertyGridMenuProvider
{
    [NotNull]
    List<PropertyGridButtonCommandItem> IPropertyGridMenuProvider.GetToolStripItems([NotNull] List<object> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        // Each call builds fresh items wired to static handlers, so the buttons hold no state of
        // their own.
        var selectCanalItem = new PropertyGridButtonCommandItem("_selectCanalButton", PlatformLocalizationDictionary.SelectMountSystem, Images.wire_err_end);
        selectCanalItem.Click += SelectCanalButtonClick;
        var resetCanalItem = new PropertyGridButtonCommandItem("_resetCanalButton", PlatformLocalizationDictionary.ResetToDefault, Images.tool_undo);
        resetCanalItem.Click += ResetCanalButtonClick;

        return new(){ selectCanalItem, resetCanalItem };
    }

    private static void SelectCanalButtonClick(object? sender, PropertyGridButtonEventArg? eventArgs)
    {
        // Each handler does nothing when the selection is empty, the first object is not a
        // segment, or no mount-system data source is active.
        if (eventArgs == null || eventArgs.Objects.Count == 0)
        {
            return;
        }

        var segment = eventArgs.GetFirst<Traces.Trace.ScsVerticalStructSegment>();

        if (segment == null)
        {
            return;
        }

        IDataSource? source = Data.AddIn.GetActiveSource(typeof(DbCanalMountSystem));

        if (source == null)
        {
            return;
        }

        // The current canal's database id, or -1 without a canal, and its mount-system type go to
        // the selection dialog when the type is known.
        var exceptId = (segment.Canal as Prisarix.SCS.IScsCanal)?.DbId ?? -1;
        Type? type = (segment.Canal as Prisarix.SCS.IScsCanal)?.DbRef?.GetType();
        IDataObject? userSelectedObject;
        if (type != null)
        {
            userSelectedObject = source.UserSelect(new Type[3]
                    { typeof(DbCcMountSystem), typeof(DbGcMountSystem), typeof(DbTbMountSystem) },
                type,
                exceptId);
        }
        else
        {
            userSelectedObject = source.UserSelect(new Type[3]
                { typeof(DbCcMountSystem), typeof(DbGcMountSystem), typeof(DbTbMountSystem) });
        }

        // Cancelling, or picking something that is not a mount system, leaves the segment
        // unchanged.
        if (userSelectedObject == null || userSelectedObject.Object is not DbCanalMountSystem)
        {
            return;
        }

        // The existing canal's mount frequency carries over to the new system, defaulting to 1.0
        // without a child canal.
        double mountFreq = segment.GetChild<Prisarix.SCS.ScsCanal>()?.MountFreq ?? 1.0;
        // The mount system is applied inside the RecreateCanalCookie scope, and grooming is
        // updated only after that scope is disposed.
        using (new Traces.Trace.RecreateCanalCookie(segment))
        {
            GroomingItem.LinkService?.SetMountSystem((DbCanalMountSystem)userSelectedObject.Object, mountFreq, segment);
        }

        segment.UpdateGrooming();

        Update(segment);
    }

    private static void ResetCanalButtonClick(object? sender, PropertyGridButtonEventArg? eventArgs)
    {
        if (eventArgs == null || eventArgs.Objects.Count == 0)
        {
            return;
        }

        var segment = eventArgs.GetFirst<Traces.Trace.ScsVerticalStructSegment>();

        if (segment == null)
        {
            return;
        }

        segment.ResetCanalBinding();

        Update(segment);
    }

    /// <summary>
    /// The view is redrawn only when the parent segment is an AcadNode.
    /// </summary>
    private static void Update([NotNull] Traces.Trace.ScsVerticalStructSegment segment)
    {
        segment.UpdateTitleName();
        if (segment.ParentSegment is AcadNode acadNode)
        {
            acadNode.UpdateView(false);
        }
    }
}
