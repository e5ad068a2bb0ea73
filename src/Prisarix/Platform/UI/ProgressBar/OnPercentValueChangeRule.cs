#region

using System.Windows.Threading;
using Prisarix.Extensions;

#endregion

namespace Prisarix.Platform.UI.ProgressBar;

/// <summary>
/// Правило, срабатывающее если новое значение кратно <c>_denominator</c> и отличается от старого.
/// </summary>
/// <param name="denominator">Знаменатель, при котором произойдёт срабатывание правила</param>
public sealed class OnPercentValueChangeRule(int denominator) : IDispatcherInvokeRule
{
    private readonly int _denominator = denominator;

    /// <summary>Выполняет анализ правила</summary>
    /// <param name="oldValue">старое значение</param>
    /// <param name="newValue">новое значение</param>
    /// <param name="dispatcher">Диспетчер, для синхронизации выполнения работы, при вызове из нескольких потоков</param>
    public void InvokeIfNeed(double oldValue, double newValue, Dispatcher dispatcher)
    {
        // Modulo on a double means only exact multiples count; 20.0001 with denominator 10 never
        // triggers. A zero denominator yields NaN, so the rule never fires.
        Guard.ThrowIf.Argument.IsNull(dispatcher);
        // Обновляем прогресс, если новое значение кратно знаменателю и изменилось
        if ((newValue % _denominator) == 0)
        {
            // Refreshes only when the value lands on a multiple and actually moved, e.g.
            // denominator 10: 19 to 20 refreshes, 20 to 20 and 21 do not.
            if (!oldValue.EqualsWithEpsilon(newValue))
            {
                dispatcher.Invoke(() => { }, DispatcherPriority.Background);
            }
        }
    }
}
