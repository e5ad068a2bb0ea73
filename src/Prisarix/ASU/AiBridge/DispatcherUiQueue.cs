/*
 * Queues work on a WPF Dispatcher's thread and returns a task that completes with the work's
 * result. An exception thrown by the work faults that task.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using Guard;
namespace Prisarix.ASU.AiBridge
{
    public sealed class DispatcherUiQueue
    {
        private readonly Dispatcher _dispatcher;
        public DispatcherUiQueue(Dispatcher dispatcher)
        {
            ThrowIf.Argument.IsNull(dispatcher);
            _dispatcher = dispatcher;
        }
        public Task<T> RunAsync<T>(Func<T> work)
        {
            ThrowIf.Argument.IsNull(work);
            // Background priority runs the work after pending input and rendering work.
            return _dispatcher.InvokeAsync(work, DispatcherPriority.Background).Task;
        }
    }
}
