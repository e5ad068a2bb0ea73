using System.Threading;
using System.Threading.Tasks;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.CadTaskClassic;

/// <summary>
/// Методы-расширения, которые могут быть использованы для работы на Cad потоке
/// </summary>
public static class TaskExtensions
{
    /// <summary>
    /// Возвращает awaiter, который может быть использован для работы в Cad-потоке
    /// </summary>
    /// <param name="task">Выполняемая задача</param>
    /// <param name="tokenSource">token source</param>
    public static CadTaskAwaitable ContinueOnCadThread(this Task task, CancellationTokenSource? tokenSource = null)
    {
        // ConfigureAwait(false) keeps the await from posting back to the captured context; the
        // returned awaitable handles the return to the CAD thread.
        Guard.ThrowIf.Argument.IsNull(task);

        // A null token source is passed through to Create unchanged.
        return task.ConfigureAwait(false).GetAwaiter().Create(tokenSource);
    }

    /// <summary>
    /// Возвращает awaitable, который может быть использован для работы на Cad-потоке
    /// </summary>
    /// <param name="task">Выполняемая задача</param>
    /// <param name="tokenSource">token source</param>
    public static CadTaskAwaitable<T> ContinueOnCadThread<T>(this Task<T> task,
        CancellationTokenSource? tokenSource = null)
    {
        Guard.ThrowIf.Argument.IsNull(task);

        return task.ConfigureAwait(false).GetAwaiter().Create(tokenSource);
    }

    /// <summary>
    /// Возвращает awaiter, который может быть использован для работы в Cad-потоке
    /// </summary>
    /// <param name="task">Выполняемая задача</param>
    /// <param name="tokenSource">token source</param>
    public static CadTaskAwaitable ContinueOnCadThread(this ValueTask task, CancellationTokenSource? tokenSource = null)
    {
        // A ValueTask is a struct, so no null check is needed here.
        return task.ConfigureAwait(false).GetAwaiter().Create(tokenSource);
    }

    /// <summary>
    /// Возвращает awaiter, который может быть использован для работы в Cad-потоке
    /// </summary>
    /// <param name="task">Выполняемая задача</param>
    /// <param name="tokenSource">token source</param>
    public static CadTaskAwaitable<T> ContinueOnCadThread<T>(this ValueTask<T> task,
        CancellationTokenSource? tokenSource = null)
    {
        return task.ConfigureAwait(false).GetAwaiter().Create(tokenSource);
    }
}
