/*
 * Wraps configured Task and ValueTask awaiters in one awaitable that can also carry a
 * CancellationTokenSource for the awaited step. Each struct stores the wrapped awaiter's
 * completion, status and result operations as delegates and forwards every call to them. It
 * returns itself from GetAwaiter, so it can be awaited directly. The factory extensions build
 * these from ConfigureAwait awaiters. CadTaskMethodBuilder reads the source through
 * ICancellationTokenSourceProvider and hands it to the thread blocker while it waits for that
 * step.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Prisarix.CAE.Evos.CadTaskClassic;

public readonly struct CadTaskAwaitable : ICriticalNotifyCompletion, ICancellationTokenSourceProvider
{
    #region Fields

    private readonly Action<Action> _onCompletedAction;
    private readonly Action<Action> _unsafeOnCompletedAction;
    private readonly Func<bool> _checkCompleteStatusAction;
    private readonly Action _getResultAction;

    #endregion // Fields

    #region Constructors

    /// <summary>
    /// All four delegates are required. tokenSource may be null, meaning the step offers no
    /// cancellation to the blocker.
    /// </summary>
    public CadTaskAwaitable(Action<Action> onCompletedAction, Action<Action> unsafeOnCompletedAction, Func<bool> checkCompleteStatusAction, Action getResultAction, CancellationTokenSource? tokenSource)
    {
        Guard.ThrowIf.Argument.IsNull(onCompletedAction);
        Guard.ThrowIf.Argument.IsNull(unsafeOnCompletedAction);
        Guard.ThrowIf.Argument.IsNull(checkCompleteStatusAction);
        Guard.ThrowIf.Argument.IsNull(getResultAction);

        _onCompletedAction = onCompletedAction;
        _unsafeOnCompletedAction = unsafeOnCompletedAction;
        _checkCompleteStatusAction = checkCompleteStatusAction;
        _getResultAction = getResultAction;

        CancellationTokenSource = tokenSource;
    }

    #endregion // Constructors

    #region Methods

    /// <summary>
    /// The builder calls this through AwaitOnCompleted, and the continuation it passes only flags
    /// the step as done.
    /// </summary>
    public void OnCompleted(Action continuation)
    {
        Guard.ThrowIf.Argument.IsNull(continuation);
        _onCompletedAction(continuation);
    }

    public void UnsafeOnCompleted(Action continuation)
    {
        Guard.ThrowIf.Argument.IsNull(continuation);
        _unsafeOnCompletedAction(continuation);
    }

    /// <summary>
    /// Returning itself lets one struct be both awaitable and awaiter, since the await pattern
    /// needs GetAwaiter plus IsCompleted, OnCompleted and GetResult.
    /// </summary>
    public CadTaskAwaitable GetAwaiter() => this;

    /// <summary>
    /// Evaluated on each read, so it reports the wrapped awaiter's current state rather than a
    /// snapshot taken at construction.
    /// </summary>
    public bool IsCompleted => _checkCompleteStatusAction();

    /// <summary>
    /// Forwards to the wrapped awaiter, so a faulted or cancelled task surfaces its exception here.
    /// </summary>
    public void GetResult() => _getResultAction();

    #endregion // Methods

    public CancellationTokenSource? CancellationTokenSource { get; }
}

/// <summary>
/// Same forwarding as the non-generic struct, except that GetResult returns the wrapped task's
/// value.
/// </summary>
public readonly struct CadTaskAwaitable<T> : ICriticalNotifyCompletion, ICancellationTokenSourceProvider
{
    #region Fields

    private readonly Action<Action> _onCompletedAction;
    private readonly Action<Action> _unsafeOnCompletedAction;
    private readonly Func<bool> _checkCompleteStatusAction;
    private readonly Func<T> _getResultAction;

    #endregion // Fields

    #region Constructors

    public CadTaskAwaitable(Action<Action> onCompletedAction, Action<Action> unsafeOnCompletedAction, Func<bool> checkCompleteStatusAction, Func<T> getResultAction, CancellationTokenSource? tokenSource)
    {
        Guard.ThrowIf.Argument.IsNull(onCompletedAction);
        Guard.ThrowIf.Argument.IsNull(unsafeOnCompletedAction);
        Guard.ThrowIf.Argument.IsNull(checkCompleteStatusAction);
        Guard.ThrowIf.Argument.IsNull(getResultAction);

        _getResultAction = getResultAction;
        _checkCompleteStatusAction = checkCompleteStatusAction;
        _unsafeOnCompletedAction = unsafeOnCompletedAction;
        _onCompletedAction = onCompletedAction;

        CancellationTokenSource = tokenSource;
    }

    #endregion // Constructors

    #region Methods

    public void OnCompleted(Action continuation)
    {
        Guard.ThrowIf.Argument.IsNull(continuation);
        _onCompletedAction(continuation);
    }

    public void UnsafeOnCompleted(Action continuation)
    {
        Guard.ThrowIf.Argument.IsNull(continuation);
        _unsafeOnCompletedAction(continuation);
    }

    public CadTaskAwaitable<T> GetAwaiter() => this;

    public bool IsCompleted => _checkCompleteStatusAction();

    /// <summary>
    /// The value comes straight from the wrapped awaiter's GetResult on each call.
    /// </summary>
    public T GetResult() => _getResultAction();

    #endregion // Methods

    public CancellationTokenSource? CancellationTokenSource { get; }
}

internal static class CadTaskAwaitableFactory
{
    /// <summary>
    /// For example, task.ConfigureAwait(false).GetAwaiter().Create(cts) yields an awaitable whose
    /// blocking wait is given cts.
    /// </summary>
    public static CadTaskAwaitable Create(this ConfiguredTaskAwaitable.ConfiguredTaskAwaiter awaiter, CancellationTokenSource? tokenSource = null)
    {
        return new(awaiter.OnCompleted, awaiter.UnsafeOnCompleted, () => awaiter.IsCompleted, awaiter.GetResult, tokenSource);
    }

    public static CadTaskAwaitable<T> Create<T>(this ConfiguredTaskAwaitable<T>.ConfiguredTaskAwaiter awaiter, CancellationTokenSource? tokenSource = null)
    {
        return new(awaiter.OnCompleted, awaiter.UnsafeOnCompleted, () => awaiter.IsCompleted, awaiter.GetResult, tokenSource);
    }

    /// <summary>
    /// ValueTask awaiters may be consumed only once, so an awaitable built from one should be
    /// awaited a single time.
    /// </summary>
    public static CadTaskAwaitable Create(this ConfiguredValueTaskAwaitable.ConfiguredValueTaskAwaiter awaiter, CancellationTokenSource? tokenSource = null)
    {
        return new(awaiter.OnCompleted, awaiter.UnsafeOnCompleted, () => awaiter.IsCompleted, awaiter.GetResult, tokenSource);
    }

    public static CadTaskAwaitable<T> Create<T>(this ConfiguredValueTaskAwaitable<T>.ConfiguredValueTaskAwaiter awaiter, CancellationTokenSource? tokenSource = null)
    {
        return new(awaiter.OnCompleted, awaiter.UnsafeOnCompleted, () => awaiter.IsCompleted, awaiter.GetResult, tokenSource);
    }
}
