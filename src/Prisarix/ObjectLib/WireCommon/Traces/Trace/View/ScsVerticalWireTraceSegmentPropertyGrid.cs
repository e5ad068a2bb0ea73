/*
 * Property-grid handler for vertical trace segments. It accepts any IScsVerticalWireTraceSegment
 * that is not also a custom property page. It shows VerticalTracePropertyWindow modally over one
 * view model and reopens it while the closed window asks for that. The view model hears the
 * segment's GroomingUpdated only while Show runs.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Traces.Trace.ViewModel;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;
using ComponentAttribute = Prisarix.Utils.ComponentAttribute;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.View;

[Component]
public sealed class ScsVerticalWireTraceSegmentPropertyGrid : ICustomPropertyGrid
{
    /// <summary>
    /// Used as the owner stack when each window is shown modally.
    /// </summary>
    private readonly IDialogStack _dialogStack;

    /// <summary>
    /// Конструктор
    /// </summary>
    public ScsVerticalWireTraceSegmentPropertyGrid(IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        _dialogStack = dialogStack;
    }

    /// <inheritdoc />
    public bool SupportObject(object obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
        // Objects that provide their own property page are left to that page.
        return obj is IScsVerticalWireTraceSegment && !(obj is CAE.ICustomPropetyPage);
    }

    /// <inheritdoc />
    public void Show(object obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));

        if (obj is not IScsVerticalWireTraceSegment segment)
            return;

        var vm = new VerticalTracePropertyViewModel(segment);
        // Regrooming during the dialog is pushed into the view model through this handler.
        segment.GroomingUpdated += vm.UpdateGrooming;
        bool showAgain;

        // Each pass builds a new window over the same view model and runs its after-close action;
        // the loop repeats only when ShowAgain is set and an action exists.
        do
        {
            var window = new VerticalTracePropertyWindow(vm);
            window.ShowDialogOnOwner(_dialogStack);
            window.OnAfterCloseAction?.Invoke(window);
            showAgain = window != null && window.ShowAgain && window.OnAfterCloseAction != null;
        } while (showAgain);

        // Unsubscribing ends the link, so the segment's event no longer holds the view model.
        segment.GroomingUpdated -= vm.UpdateGrooming;
    }
}
