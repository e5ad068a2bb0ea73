using System;
using System.Threading.Tasks;
using Prisarix.AgentChat.Products;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Answers;

/// <summary>
/// Runs calls to one product one at a time, in the order they were asked for.
/// </summary>
/// <remarks>
/// A product holds one answer's state while a call runs, and another call may arrive while the
/// first is still waiting. The queue keeps such calls from overlapping, and several calls of one
/// answer to one product stay in the order the model asked for.
/// </remarks>
internal sealed class ProductCallQueue {
    /// <summary>
    /// Each call's completion replaces this task, so every new call waits for the one before it.
    /// </summary>
    private Task _last = Task.CompletedTask;

    /// <summary>
    /// Permits one call per caller, after every call this queue has already let through.
    /// </summary>
    /// <remarks>
    /// Two calls to the same product run one at a time, in the order they were asked for. A call
    /// that throws releases the next one just as a returned call does.
    /// </remarks>
    public async Task<T> RunAsync<T>(Func<Task<T>> call) {
        ThrowIf.Argument.IsNull(call, nameof(call));
        Task before = _last;
        // Continuations run asynchronously so releasing the next call does not run it inline
        // inside this finally.
        TaskCompletionSource done = new(TaskCreationOptions.RunContinuationsAsynchronously);
        // The slot is taken before awaiting, so the order of RunAsync calls is the order of
        // running.
        _last = done.Task;
        try {
            await before.ConfigureAwait(true);
            return await call().ConfigureAwait(true);
        } finally {
            done.SetResult();
        }
    }
}
