/*
 * Queues each action on the calling thread's dispatcher at Normal priority, so it runs after the
 * calls already waiting in that queue. Any exception the action throws goes to the failure report
 * instead of reaching the dispatcher.
 */
using System;
using System.Windows.Threading;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Выполняет действие после обработки текущих вызовов очереди диспетчера.
/// </summary>
[Component]
public sealed class DispatcherDeferredActions : Core.ProjectModel.Store.IDeferredActions
{
    public DispatcherDeferredActions(IEditorFailureReport report)
    {
        Guard.ThrowIf.Argument.IsNull(report);
        _report = report;
    }

    private readonly IEditorFailureReport _report;

    public void Post(Action action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        // CurrentDispatcher belongs to the thread calling Post, so Post must be called from the
        // thread whose queue should run the action.
        Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Run(action)));
    }

    /// <summary>
    /// A failed action is reported once and not retried; later queued actions still run.
    /// </summary>
    private void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            _report.Report(e);
        }
    }
}
