#region

using System.Windows.Threading;

#endregion

namespace Prisarix.Platform.UI.ProgressBar;

/// <summary>
/// Правило, срабатывающее на любое изменение значения.
/// </summary>
public sealed class OnEveryValueChangeRule : IDispatcherInvokeRule
{
    /// <summary>Выполняет анализ правила</summary>
    /// <param name="oldValue">старое значение</param>
    /// <param name="newValue">новое значение</param>
    /// <param name="dispatcher">Диспетчер, для синхронизации выполнения работы, при вызове из нескольких потоков</param>
    public void InvokeIfNeed(double oldValue, double newValue, Dispatcher dispatcher)
    {
        Guard.ThrowIf.Argument.IsNull(dispatcher);
        // Invoking an empty action at Background priority blocks until higher-priority work,
        // including rendering, has run, so the screen refreshes.
        dispatcher.Invoke(() => { }, DispatcherPriority.Background);
    }
}
