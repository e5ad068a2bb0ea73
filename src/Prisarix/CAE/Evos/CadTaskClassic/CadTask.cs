/*
 * A task type whose async methods are driven to completion on the starting thread by
 * CadTaskMethodBuilder, with the task only recording the outcome. The builder fills Result or
 * calls SetException. Awaiting uses CadTaskAwaiter, which rethrows a stored exception with its
 * original stack trace or returns the result.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;

namespace Prisarix.CAE.Evos.CadTaskClassic;

[AsyncMethodBuilder(typeof(CadTaskMethodBuilder<>))]
public sealed class CadTask<T> : CadTask
{
    #region Properties

    internal T Result { get; set; }

    #endregion // Properties

    #region Methods

    public new CadTaskAwaiter<T> GetAwaiter() => new(this);

    #endregion // Methods
}

[AsyncMethodBuilder(typeof(CadTaskMethodBuilder))]
public class CadTask
{
    #region Fields

    private ExceptionDispatchInfo? _exception;

    #endregion // Fields

    #region Properties

    public static CadTask CompletedTask { get; } = new();

    internal CadTaskStatus Status { get; private set; }

    #endregion // Properties

    #region Methods

    public static CadTask<TResult> FromResult<TResult>(TResult result) => new() { Result = result };

    internal void SetException(ExceptionDispatchInfo exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);

        // Only the first exception is kept and later calls are ignored, so the error awaiters
        // rethrow is the earliest one reported.
        if (_exception == null)
        {
            Status = CadTaskStatus.Failed;
            _exception = exception;
        }
    }

    internal ExceptionDispatchInfo GetException()
    {
        // Throws when nothing was recorded, so callers must check for Status Failed first, as both
        // awaiters do.
        Guard.ThrowIf.Field.IsNull(_exception);

        return _exception;
    }

    public CadTaskAwaiter GetAwaiter() => new(this);

    #endregion // Methods
}
