/*
 * Reports whether the CAD main window is enabled. It calls the Win32 IsWindowEnabled function on
 * the window handle that the engineering project service returns.
 */
using System.Runtime.InteropServices;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;
using Guard;
namespace Prisarix.ASU.AiBridge
{
    [Component]
    public sealed class CadMainWindowState : IMainWindowState
    {
        private readonly IEngProjectService _engProjectService;
        public CadMainWindowState(IEngProjectService engProjectService)
        {
            ThrowIf.Argument.IsNull(engProjectService);
            _engProjectService = engProjectService;
        }
        /// <summary>
        /// The handle is fetched again on every read, so the result follows the current window.
        /// </summary>
        public bool IsEnabled => IsWindowEnabled(_engProjectService.GetCadWindowHandle());
        [DllImport("user32.dll")]
        private static extern bool IsWindowEnabled(nint hWnd);
    }
}
