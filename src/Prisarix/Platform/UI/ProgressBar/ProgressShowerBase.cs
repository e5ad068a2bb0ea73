#region

using System;
using System.Windows.Threading;

#endregion

namespace Prisarix.Platform.UI.ProgressBar;

/// <summary>
///     Форма прогресса
/// </summary>
public abstract class ProgressShowerBase
{
    /// <summary>
    ///     Флаг, показывающий возможен ли вызов вложенного фрейма.
    /// </summary>
    protected static bool CanRunNestedFrame()
    {
        try
        {
            // Pushing a frame that ends at once tests whether the dispatcher allows nested frames;
            // it throws when processing is suspended or on another thread.
            Dispatcher.PushFrame(new DispatcherFrame {Continue = false});
        }
        catch (InvalidOperationException)
        {
            return false;
        }
        return true;
    }
}
