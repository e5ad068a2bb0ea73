using System.Runtime.InteropServices;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Состояние главного окна evviVel, прочитанное из самого окна по его дескриптору.
/// </summary>
[Component]
public sealed class CadMainWindowState : IMainWindowState
{
    private readonly IEngProjectService _engProjectService;

    /// <summary>Инициализирует новый экземпляр.</summary>
    /// <param name="engProjectService">Служба, дающая дескриптор главного окна evviVel.</param>
    public CadMainWindowState(IEngProjectService engProjectService)
    {
        Guard.ThrowIf.Argument.IsNull(engProjectService);
        _engProjectService = engProjectService;
    }

    /// <inheritdoc/>
    public bool IsEnabled => IsWindowEnabled(_engProjectService.GetCadWindowHandle());

    /// <summary>
    /// Принимает ли окно ввод: пока поверх него открыто модальное окно, не принимает.
    /// </summary>
    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool IsWindowEnabled(nint hWnd);
}
