/*
 * Async method builders that keep a CadTask method on the thread that started it, returning only
 * when it has finished. Start calls MoveNext repeatedly. Each await registers a callback that
 * marks the step finished and interrupts the current blocker. Start blocks through that blocker,
 * passing the step's cancellation source, until the flag is set, then resumes the state machine.
 * The volatile fields are shared between the waiting thread and whichever thread completes the
 * awaited operation. The non-generic builder delegates to a generic one over CadTaskNoResult.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Prisarix.CAE.Evos.CadTaskClassic;

#pragma warning disable CA1031 // Do not catch general exception types

[DebuggerStepThrough]
public sealed partial class CadTaskMethodBuilder
{
    /// <summary>
    /// Methods without a value reuse the generic builder with CadTaskNoResult as its type argument.
    /// </summary>
    private readonly CadTaskMethodBuilder<CadTaskNoResult> _implementation = new();

    #region Factories

    public static CadTaskMethodBuilder Create()
    {
        return new CadTaskMethodBuilder();
    }

    #endregion // Factories

    #region Result methods

    public void SetResult()
    {
        // The default CadTaskNoResult fills the generic Result, which the non-generic awaiter
        // never reads.
        _implementation.SetResult(default);
    }

    public void SetException(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);
        _implementation.SetException(exception);
    }

    #endregion // Result methods

    #region Awaiter methods

    public void Start<TStateMachine>(ref TStateMachine stateMachine)
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(stateMachine);
        _implementation.Start(ref stateMachine);
    }

    public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : INotifyCompletion
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(awaiter);
        Guard.ThrowIf.Argument.IsNull(stateMachine);
        _implementation.AwaitOnCompleted(ref awaiter, ref stateMachine);
    }

    [SecuritySafeCritical]
    public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : ICriticalNotifyCompletion
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(awaiter);
        Guard.ThrowIf.Argument.IsNull(stateMachine);
        _implementation.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }

    #endregion // Awaiter methods

    #region Properties

    /// <summary>
    /// Exposes the inner CadTask&lt;CadTaskNoResult&gt; as a plain CadTask, so awaiting it uses the
    /// non-generic awaiter.
    /// </summary>
    public CadTask Task => _implementation.Task;

    #endregion //Properties

    /// <summary>
    /// Implementation detail, do not use.
    /// </summary>
    public void SetStateMachine(IAsyncStateMachine stateMachine)
    {
        _implementation.SetStateMachine(stateMachine);
    }
}

[DebuggerStepThrough]
public sealed class CadTaskMethodBuilder<T>
{
    /// <summary>
    /// Set only while BlockThreadWithThreadBlocker runs. A callback that fires earlier finds null
    /// and only sets the finished flag.
    /// </summary>
    private volatile IThreadBlocker _currentThreadBlocker;
    /// <summary>
    /// Written by the completion callback, possibly on another thread, and polled by the blocking
    /// loop, so it is volatile.
    /// </summary>
    private volatile bool _currentAsyncStepFinished;
    /// <summary>
    /// The awaited step's cancellation source, given to the blocker on every BlockThread call and
    /// cleared when the step completes.
    /// </summary>
    private volatile CancellationTokenSource _currentAsyncStepCancellationTokenSource;
    /// <summary>
    /// Written by SetResult and SetException, which run inside MoveNext on the Start thread, so it
    /// needs no volatile.
    /// </summary>
    private bool _asyncWorkFinished;

    #region Factories

    public static CadTaskMethodBuilder<T> Create()
    {
        return new CadTaskMethodBuilder<T>();
    }

    #endregion // Factories

    #region Result methods

    /// <summary>
    /// The state machine calls this during MoveNext. The flag then ends Start's loop after that
    /// pass.
    /// </summary>
    public void SetResult(T result)
    {
        Task.Result = result;
        _asyncWorkFinished = true;
    }

    /// <summary>
    /// Setting the flag stops Start's loop after this pass. The task keeps the exception so
    /// awaiters can rethrow it.
    /// </summary>
    public void SetException(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);
        _asyncWorkFinished = true;
        Task.SetException(System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception));
    }

    #endregion // Result methods

    #region Awaiter methods

    public void Start<TStateMachine>(ref TStateMachine stateMachine)
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(stateMachine);

        // Each pass runs the state machine to its next pausing await or to its end. For example, a
        // method with two awaits that both pause takes three MoveNext passes with two blocking
        // waits between them.
        while (!_asyncWorkFinished)
        {
            // reset flag for step finished
            _currentAsyncStepFinished = false;

            // wait until task's internals will call one of methods below
            stateMachine.MoveNext();

            // SetResult or SetException ran during this pass, so nothing is pending and the task
            // already holds the outcome.
            if (_asyncWorkFinished)
            {
                return;
            }

            // block thread to free UI
            var threadBlocker = CadTaskConfiguration.ThreadBlockerFactory?.Invoke() ?? new FallbackThreadBlocker();
            // Returns only after the awaited step's callback sets the finished flag, and the next
            // pass resumes the method after that await.
            BlockThreadWithThreadBlocker(threadBlocker);
        }
    }

    public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : INotifyCompletion
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(awaiter);

        // Only providers such as CadTaskAwaitable supply a source, and other awaiters leave the
        // field unchanged.
        if (awaiter is ICancellationTokenSourceProvider tokenSourceProvider)
        {
            _currentAsyncStepCancellationTokenSource = tokenSourceProvider.CancellationTokenSource;
        }

        // The callback does not resume the state machine. It only flags the step and wakes the
        // blocker, so the method resumes on the Start thread.
        awaiter.OnCompleted(() =>
        {
            _currentAsyncStepFinished = true;
            _currentAsyncStepCancellationTokenSource = null;
#pragma warning disable CA1031 // Do not catch general exception types
            // Null if the callback fires before blocking begins. The wait loop then sees the flag
            // already set and does not block.
            _currentThreadBlocker?.Interrupt();
#pragma warning restore CA1031 // Do not catch general exception types
        });
    }

    /// <summary>
    /// Same steps as AwaitOnCompleted, but registered through UnsafeOnCompleted, which does not
    /// flow ExecutionContext.
    /// </summary>
    [SecuritySafeCritical]
    public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : ICriticalNotifyCompletion
        where TStateMachine : IAsyncStateMachine
    {
        Guard.ThrowIf.Argument.IsNull(awaiter);

        if (awaiter is ICancellationTokenSourceProvider tokenSourceProvider)
        {
            _currentAsyncStepCancellationTokenSource = tokenSourceProvider.CancellationTokenSource;
        }

        awaiter.UnsafeOnCompleted(() =>
        {
            _currentAsyncStepFinished = true;
            _currentAsyncStepCancellationTokenSource = null;
#pragma warning disable CA1031 // Do not catch general exception types
            _currentThreadBlocker?.Interrupt();
#pragma warning restore CA1031 // Do not catch general exception types
        });
    }

    public void SetStateMachine(IAsyncStateMachine stateMachine)
    {
        // The async infrastructure should never call this method
    }

    #endregion // Awaiter methods

    /// <summary>
    /// Loops because BlockThread may return before the step is done. Each return rechecks the flag
    /// and rereads the current cancellation source.
    /// </summary>
    private void BlockThreadWithThreadBlocker(IThreadBlocker threadBlocker)
    {
        _currentThreadBlocker = threadBlocker;
        while (!_currentAsyncStepFinished)
        {
            threadBlocker.BlockThread(_currentAsyncStepCancellationTokenSource);
        }
        // Cleared so that callbacks after this wait cannot interrupt a blocker that is no longer
        // in use.
        _currentThreadBlocker = null;
    }

    #region Properties

    /// <summary>
    /// Created with the builder, so Start has filled it by the time the async method hands it to
    /// its caller.
    /// </summary>
    public CadTask<T> Task { get; } = new();

    #endregion //Properties
}
