/*
 * Hands the tooltip service to the native CwWiseObject.dll. The component is marked AutoActivate,
 * and its constructor wraps the service's GetTooltip in a Cdecl delegate that returns a Unicode
 * string, then passes that delegate's function pointer to the native setter.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Prisarix.Utils;

namespace Prisarix.Acad.Module;

[Component(AutoActivate = true)]
public sealed class AcadObjectTooltipServiceRegister {
    /// <summary>
    /// Kept in a field because a pointer from Marshal.GetFunctionPointerForDelegate does not keep
    /// its delegate alive; the pointer stays valid only while this instance is reachable.
    /// </summary>
    private readonly GetTooltipDelegate _tooltipDelegate;

    public AcadObjectTooltipServiceRegister(IAcadObjectTooltipService acadObjectTooltipService) {
        Guard.ThrowIf.Argument.IsNull(acadObjectTooltipService);

        _tooltipDelegate = acadObjectTooltipService.GetTooltip;
        nint ptr = Marshal.GetFunctionPointerForDelegate(_tooltipDelegate);
        IWiseObjectTooltipService_SetGetTooltipFuncPtr(ptr);
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.LPWStr)]
    private delegate string GetTooltipDelegate(GlobalId id, int selectionMarkIndex);

    [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void IWiseObjectTooltipService_SetGetTooltipFuncPtr(nint ptr);
}
