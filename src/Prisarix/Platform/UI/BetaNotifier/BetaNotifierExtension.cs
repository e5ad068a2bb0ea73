using System;
using System.Diagnostics;
using System.Windows.Interop;
using Prisarix.ModuleBase;
using Prisarix.Platform.Application;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Platform.UI.BetaNotifier;

/// <summary>
///     Расширение, отображающее предупреждающее сообщение о том, что программа - бета-версия.
/// </summary>
[Component]
public sealed class BetaNotifierExtension : CwComponent, IBetaNotifierExtension
{
    /// <summary>
    ///     Сервис шаблонных диалоговых окон
    /// </summary>
    private readonly IDialogStack _dialogStack;

    /// <summary>
    ///     Сведения о приложении
    /// </summary>
    private readonly IAppInfo _appInfo;

    [PropertyInjection] public IMainWindow MainWindow { get; set; }

    /// <summary>
    ///     Если <c>true</c>, в процессе запуска будет предложено прочесть бета-сообщение
    /// </summary>
    public bool ShowBetaWnd { get; set; }

    /// <summary>
    ///     Конструктор
    /// </summary>
    /// <param name="appInfo">Сведения о приложении</param>
    /// <param name="dialogStack">сервис шаблонных диалоговых окон. Не может быть <c>null</c>.</param>
    /// <exception cref="ArgumentNullException"><paramref name="appInfo" /> равен <c>null</c>.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="dialogStack" /> равен <c>null</c>.</exception>
    public BetaNotifierExtension(IAppInfo appInfo, IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        Guard.ThrowIf.Argument.IsNull(appInfo, nameof(appInfo));
        _appInfo = appInfo;
        _dialogStack = dialogStack;
    }

    /// <summary>
    ///     Активирует компонент.
    /// </summary>
    public override void Activate()
    {
        // ShowBetaWindow is marked Conditional("RELEASE"), so this call is compiled away unless
        // RELEASE is defined. The notice is also skipped in silent mode or when ShowBetaWnd is
        // false.
        if (ShowBetaWnd && !CwPlatform.Silent) ShowBetaWindow();
    }

    /// <summary>
    ///     Выводит на экран сообщение о том, что программа - бета-версия
    /// </summary>
    [Conditional("RELEASE")]
    private void ShowBetaWindow()
    {
        // Without a main window there is no owner to centre over, so the notice is skipped and
        // IsShowed stays false.
        if (MainWindow == null) return;

        IsShowed = true;

        var owner = new BetaNotifyWindow { DataContext = _appInfo };

        try
        {
            // The owner is set through the main window's native handle. If that fails, the notice
            // is still shown, just without an owner.
            GC.KeepAlive(new WindowInteropHelper(owner) { Owner = MainWindow.Handle });
        }
        catch (Exception)
        {
        }

        owner.ShowDialogOnOwner(_dialogStack);
    }

    public bool IsShowed;
}
