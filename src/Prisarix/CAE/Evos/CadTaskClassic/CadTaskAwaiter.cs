/*
 * Awaiters for CadTask that always report completion, because the builder's Start returns only
 * after the method has finished. GetResult rethrows a recorded exception through
 * ExceptionDispatchInfo, which keeps the original stack trace. Otherwise the generic awaiter
 * yields the stored result.
 */
using System;
using System.Runtime.CompilerServices;

namespace Prisarix.CAE.Evos.CadTaskClassic;

public struct CadTaskAwaiter<T> : INotifyCompletion
{
    private readonly CadTask<T> _task;

    public CadTaskAwaiter(CadTask<T> task)
    {
        Guard.ThrowIf.Argument.IsNull(task);

        _task = task;
    }

    public T GetResult()
    {
        // Failed is the only status checked, and any other status is treated as success.
        if (_task.Status == CadTaskStatus.Failed)
        {
            _task.GetException().Throw();
        }
        return _task.Result;
    }

    public bool IsCompleted => true;

    public void OnCompleted(Action continuation)
    {
        // Runs the continuation inline. Because IsCompleted is always true, an await normally
        // resumes without calling this.
        continuation?.Invoke();
    }
}

public struct CadTaskAwaiter : INotifyCompletion
{
    private readonly CadTask _task;

    public CadTaskAwaiter(CadTask task)
    {
        Guard.ThrowIf.Argument.IsNull(task);

        _task = task;
    }

    public void GetResult()
    {
        if (_task.Status == CadTaskStatus.Failed)
        {
            _task.GetException().Throw();
        }
    }

    public bool IsCompleted => true;

    public void OnCompleted(Action continuation)
    {
        continuation?.Invoke();
    }
}
