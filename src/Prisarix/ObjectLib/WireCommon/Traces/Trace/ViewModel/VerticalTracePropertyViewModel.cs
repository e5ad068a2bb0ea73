/*
 * View model behind the vertical trace window, built on StructureComposeViewModel with a filter
 * for the main tree. UpdateGrooming grooms a selected segment and collects its grooming children,
 * fitting data objects and ElDbCase children under one new item. After a grid edit,
 * OnPropertyChanged saves space properties, rebuilds the segment's canal volumes, saves, and
 * regrooms. _groomingItem and _segmentGroomingItem are written by UpdateGrooming and read by that
 * save path.
 */
using JetBrains.Annotations;
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Studio.Tree;
using Prisarix.SCS;
using Prisarix.CAE;
using Prisarix.CAE.GUI.StructureCompose;
using static Prisarix.CAE.Module.PropertyGrid;
using Prisarix.Extensions;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.ViewModel;

[PublicAPI]
public sealed class VerticalTracePropertyViewModel : 
    StructureComposeViewModel
{
    private readonly IScsVerticalWireTraceSegment _traceSegment;
    private ScsWireTraceSegmentItem<IScsWireTraceSegment>? _segmentGroomingItem;
    private GroomingItem? _groomingItem;

    public VerticalTracePropertyViewModel(IScsVerticalWireTraceSegment traceSegment)
        : base(traceSegment, MainTreeItemsFilter)
    {
        Guard.ThrowIf.Argument.IsNull(traceSegment);
        _traceSegment = traceSegment;
    }

    public ScsWireTraceSegmentItem<IScsWireTraceSegment>? SegmentGroomingItem
    {
        get => _segmentGroomingItem;
        private set
        {
            _segmentGroomingItem = value;
            base.OnPropertyChanged(nameof(SegmentGroomingItem));
        }
    }

    /// <summary>
    /// Matches an event-handler signature. It regrooms the segment already shown and does nothing
    /// when there is none.
    /// </summary>
    public void UpdateGrooming(object obj, EventArgs args)
    {
        if (SegmentGroomingItem?.TracePrp == null)
            return;

        UpdateGrooming(SegmentGroomingItem.TracePrp);
    }

    internal void UpdateGrooming(IScsWireTraceSegment segment)
    {
        Guard.ThrowIf.Argument.IsNull(segment);
        
        // WireGroomer is reset before DoGrooming so the new grooming starts from that reset state.
        WireGroomer.ResetGrooming();
        _groomingItem = segment.DoGrooming();

        ScsWireTraceSegmentItem<IScsWireTraceSegment> segmentGroomingItem = new(segment);
        // A null grooming result still yields an item that contains the fitting and ElDbCase
        // children.
        if (_groomingItem != null)
        {
            foreach (IItem item in _groomingItem.Children)
            {
                segmentGroomingItem.Children.Add(item);   
            }
        }

        // Children are added in a fixed order: grooming children, then fitting data objects, then
        // ElDbCase objects.
        foreach (IAcadObject subObj in segment
                     .GetChildren<IAcadObject>(typeof(IFittingDataObject)))
        {
            ScsCanalTraceItem<IAcadObject> canalObject = new(subObj);
            segmentGroomingItem.Children.Add(canalObject);
        }

        foreach (IAcadObject subObj in segment
                     .GetChildren<IAcadObject>(typeof(ElDbCase)))
        {
            ScsCanalTraceItem<IAcadObject> elObject = new(subObj);
            segmentGroomingItem.Children.Add(elObject);
        }

        // Assigned through the setter only after the item is complete, so a single change
        // notification carries the full tree.
        SegmentGroomingItem = segmentGroomingItem;
    }

    internal void ResetGrooming()
    {
        SegmentGroomingItem = null;
    }

    internal void OnPropertyChanged(object selectedObject)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObject);
        
        if (selectedObject is GroomingSpaceItem)
            _groomingItem?.SaveSpacesProperties();

        SaveVolumes(selectedObject);
        
        // Saving follows SaveVolumes so the saved segment holds the rebuilt volume list.
        // Regrooming then rebuilds the tree from the saved data.
        Save();
        
        if (SegmentGroomingItem?.TracePrp != null)
            UpdateGrooming(SegmentGroomingItem.TracePrp);
    }

    private void Save()
    {
        _segmentGroomingItem?.TracePrp?.Save();
        
        _traceSegment?.Save();
        
        // The trace's view is refreshed with false after both objects are saved.
        if (_traceSegment is IObjectView view)
            view.UpdateView(false);
    }

    private void SaveVolumes(object selectedObject)
    {
        if (selectedObject is not Item prpItem)
            return;

        // Volumes stay untouched if the edited object is not an Item or has no main parent.
        IItemComposite? parentItem = prpItem.MainParent;
        if (parentItem == null)
            return;
            
        IScsWireTraceSegment? traceSegment = _segmentGroomingItem?.TracePrp;
        // The list is cleared and refilled from every non-null volume of every space item under
        // the main parent, so it always mirrors the whole current set. Without a grooming segment
        // the loop still runs but stores nothing.
        traceSegment?.CanalVolumes.Clear();
            
        foreach (GroomingVolumeItem? item in 
                 parentItem.GetChildrenRecursively<GroomingSpaceItem>()
                     .SelectMany(s => s.Volumes).WhereNotNull())
        {
            ScsCanalVolume volume = new();
            item.SaveDataTo(volume);
            traceSegment?.CanalVolumes.Add(volume);
        }
    }
    
    /// <summary>
    /// Returns false only when RedundantFilter flags the item, the item is an ItemContainer, and
    /// its owner is not an IScsCanal. Every other item returns true.
    /// </summary>
    private static bool MainTreeItemsFilter(IItem item) =>
        !RedundantFilter(item) || item is not ItemContainer container || container.ContainerOwner is IScsCanal;
}
