/*
 * Looks up the custom control for an item's wrapped object through the custom-control manager.
 * When one is found, it passes the control and that same object to the filter provider the filter
 * manager matches, if there is one, and then returns the control.
 */
using Prisarix.Reflection;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Data.Forms;

[Component]
internal sealed class CustomControlFinderService : ICustomControlFinderService
{
    private readonly IDbPropertyCustomControlManager _customControlManager;
    private readonly IFilterControlManager _filterControlManager;

    public CustomControlFinderService(IDbPropertyCustomControlManager customControlManager,
                                      IFilterControlManager filterControlManager)
    {
        // Both dependencies are checked here, so a null argument fails when the service is built
        // rather than at the first lookup.
        Guard.ThrowIf.Argument.IsNull(filterControlManager, nameof(filterControlManager));
        Guard.ThrowIf.Argument.IsNull(customControlManager, nameof(customControlManager));

        _customControlManager = customControlManager;
        _filterControlManager = filterControlManager;
    }

    public IDbPropertyCustomControl? GetCustomControl(IItemObject itemObject)
    {
        Guard.ThrowIf.Argument.IsNull(itemObject, nameof(itemObject));

        IDbPropertyCustomControl? customControl = _customControlManager.GetCustomControl(itemObject.Object);

        if (customControl == null)
        {
            return null;
        }

        // Filtering runs only for a non-null control. If no filter provider matches the object,
        // the `?.` call is skipped and the control is returned as the manager created it.
        FilterPropertyCustomControl(itemObject, customControl);

        return customControl;
    }

    private void FilterPropertyCustomControl(IItemObject itemObject, IDbPropertyCustomControl customControl)
    {
        Guard.ThrowIf.Argument.IsNull(itemObject, nameof(itemObject));
        Guard.ThrowIf.Argument.IsNull(customControl, nameof(customControl));

        _filterControlManager.GetFilter(itemObject.Object)?.Filter(customControl, itemObject.Object);
    }
}
