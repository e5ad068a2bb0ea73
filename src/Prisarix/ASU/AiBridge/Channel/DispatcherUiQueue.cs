using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>Очередь на диспетчер окна: работа выполняется в UI-потоке evviVel.</summary>
public sealed class DispatcherUiQueue
{
    private readonly Dispatcher _dispatcher;

    /// <summary>Инициализирует новый экземпляр.</summary>
    /// <param name="dispatcher">Диспетчер UI-потока.</param>
    public DispatcherUiQueue(Dispatcher dispatcher)
    {
        Guard.ThrowIf.Argument.IsNull(dispatcher);
        _dispatcher = dispatcher;
    }

    /// <summary>Выполняет работу в UI-потоке.</summary>
    /// <typeparam name="T">Значение работы.</typeparam>
    /// <param name="work">Работа.</param>
    /// <returns>Значение работы.</returns>
    public Task<T> RunAsync<T>(Func<T> work)
    {
        Guard.ThrowIf.Argument.IsNull(work);
        // Background priority runs the work only after input and rendering are done, so bridge
        // calls never make the evviVel UI stall; the task completes with the work's exception if
        // it throws.
        return _dispatcher.InvokeAsync(work, DispatcherPriority.Background).Task;
    }
}
