/*
 * Extension methods on IEngProjectService that activate the CAD window, and a static event that
 * lets subscribers act just before each activation.
 */
using System;

namespace Prisarix.Acad.Interop.NativeComponent;

public static class CadWindowHelper
{
    /// <summary>
    /// Static, so handlers stay attached across calls until they are removed. An exception from a
    /// handler propagates and skips the activation that follows.
    /// </summary>
    public static event Action? CadWindowToBeActivated;

    public static void ActivateCadWindow(this IEngProjectService engProjectService)
    {
        Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
        CadWindowToBeActivated?.Invoke();
        engProjectService.ActivateCadWindowInner();
    }

    /// <summary>
    /// The paper is shown first and its result is captured. The event and activation then run, and
    /// the captured result is returned unchanged whatever it is. Only the service is null-checked;
    /// name is passed through as given.
    /// </summary>
    public static ErrCode ShowPaper(this IEngProjectService engProjectService, string name)
    {
        Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
        var result = engProjectService.ShowPaperInner(name);
        CadWindowToBeActivated?.Invoke();
        engProjectService.ActivateCadWindowInner();
        return result;
    }
}
