/*
 * Shows a modal window listing a vertical object's segments and returns the user's pick. Both
 * public methods build a constant list of choice items with CreateItems, then hand it to
 * TryChooseItem. TryChooseItem wraps the items in a view model, shows the window on the dialog
 * stack's owner and, once the window closes, reads the view model's selected item. TryChoose
 * offers only segments and returns the chosen item's target as a segment.
 * TryChooseSegmentOrWholeObject adds a whole-object entry and returns whichever target was picked.
 * Rows appear in the order the segment list is passed in.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.ObjectLib.WireCommon.Traces.Trace.View;
using Prisarix.ObjectLib.WireCommon.Traces.Trace.ViewModel;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;
using static Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.SegmentSelection;

/// <summary>
/// The only field is the dialog stack, so one instance can serve repeated calls; each call builds a
/// fresh view model and window.
/// </summary>
[Component]
[PublicAPI]
public sealed class VerticalSegmentChoiceDialog : IVerticalSegmentChoiceDialog
{
    private readonly IDialogStack _dialogStack;

    public VerticalSegmentChoiceDialog(IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack);
        
        _dialogStack = dialogStack;
    }

    /// <summary>
    /// All segments are offered as available; fails if the dialog is cancelled or the chosen target
    /// is not a segment.
    /// </summary>
    public bool TryChoose(IAcadObject verticalObject, ReadOnlyList<ScsVerticalStructSegment> segments, [MaybeNullWhen(false)] out ScsVerticalStructSegment chosen)
    {
        Guard.ThrowIf.Argument.IsNull(verticalObject);
        // The segment list is a struct, so a default value is rejected here rather than a null
        // reference.
        Guard.ThrowIf.Argument.IsStructNotInitialized(segments.IsValid);
        
        // The target's type test runs only after a dialog returned an item; a target that is not a
        // segment turns into a failure instead of a bad cast.
        if (TryChooseItem(
            verticalObject, 
            CreateItems(segments, _ => true), 
            out VerticalSegmentChoiceItem? chosenItem)
            && chosenItem.Target is ScsVerticalStructSegment segment)
        {
            chosen = segment;
            return true;
        }
            
        chosen = null;
        return false;
    }
    
    public bool TryChooseSegmentOrWholeObject(
        IScsVerticalWireTraceSegment verticalObject,
        ReadOnlyList<ScsVerticalStructSegment> segments,
        Predicate<ScsVerticalStructSegment> isAvailable, 
        [MaybeNullWhen(false)] out IScsWireTraceSegment chosen)
    {
        Guard.ThrowIf.Argument.IsNull(verticalObject);
        Guard.ThrowIf.Argument.IsStructNotInitialized(segments.IsValid);
        Guard.ThrowIf.Argument.IsNull(isAvailable);
        
        // The whole-object entry is always available, so the dialog always has a selectable item
        // even if every segment fails the predicate.
        VerticalSegmentChoiceItem wholeObjectItem = new VerticalSegmentChoiceItem(
            verticalObject, 
            LocalizationManagerExtension.GetLocalizedString(WholeVerticalObject), 
            isAvailable: true);
        if (TryChooseItem(
            verticalObject,
            CreateItems(segments, isAvailable, wholeObjectItem), 
            out VerticalSegmentChoiceItem? chosenItem))
        {
            // The target is either one of the segments or the whole vertical object, depending on
            // which row was confirmed.
            chosen = chosenItem.Target;
            return true;
        }
            
        chosen = null;
        return false;
    }

    private bool TryChooseItem(
        IAcadObject verticalObject, ConstantList<VerticalSegmentChoiceItem> items, 
        [MaybeNullWhen(false)] out VerticalSegmentChoiceItem chosen)
    {
        // The object's TitleName is passed to the view model, which exposes it as ObjectName for
        // the window.
        VerticalSegmentChoiceViewModel viewModel = new(
            verticalObject.TitleName, 
            items);
        // Success needs both a confirmed dialog and a selected item.
        if (new VerticalSegmentChoiceWindow(viewModel)
                .ShowDialogOnOwner(_dialogStack) == true
            && viewModel.SelectedItem is {} chosenItem)
        {
            chosen = chosenItem;
            return true;
        }
        // Reached on cancel, and also on a confirmed close with no selection, which can happen
        // when no item was available and so none was preselected.
        chosen = null;
        return false;
    }

    private static ConstantList<VerticalSegmentChoiceItem> CreateItems(
        ReadOnlyList<ScsVerticalStructSegment> segments, 
        Predicate<ScsVerticalStructSegment> isAvailable,
        VerticalSegmentChoiceItem? lastItem = null)
    {
        string format = LocalizationManagerExtension.GetLocalizedString(VerticalSegmentChoiceItemFormat);
        
        // Capacity includes one spare slot for the optional last item, so the builder never has to
        // grow.
        int countOfItems = segments.Count + 1;
        
        // Example: three segments give a capacity of 4. In TryChoose the fourth slot stays unused;
        // in the whole-object call it holds the extra entry.
        var builder = ConstantList.CreateBuilder<VerticalSegmentChoiceItem>(countOfItems);
        
        for (int i = 0; i < segments.Count; i++)
        {
            ScsVerticalStructSegment segment = segments[i];
            // Availability is evaluated once per segment while the list is built, so the dialog
            // does not re-check it later.
            builder.Add(VerticalSegmentChoiceItem.Create(segment, format, isAvailable(segment)));
        }
        
        // The whole-object entry goes after the segments, at the bottom of the top-to-bottom list.
        if (lastItem != null)
            builder.Add(lastItem);
        
        return builder.MoveToConstant();
    }
}
