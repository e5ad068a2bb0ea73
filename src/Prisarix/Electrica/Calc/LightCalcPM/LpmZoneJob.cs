using System;
using JetBrains.Annotations;
using Prisarix.Utils;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// A zone calculation step. A job made by Failed has no action. It never runs and keeps the error
/// it was created with.
/// </summary>
internal sealed class LpmZoneJob
{
    private readonly Action<Action>? _run;

    private LpmZoneJob(string description, bool canRunOutsideUiThread, Action<Action>? run, Exception? error)
    {
        Guard.ThrowIf.Argument.IsNull(description);

        Description = description;
        CanRunOutsideUiThread = canRunOutsideUiThread;
        _run = run;
        Error = error;
    }

    /// <summary>
    /// Создает задачу на выполнение.
    /// </summary>
    /// <param name="description">Текст описания задачи.</param>
    /// <param name="canRunOutsideUiThread">Задача может выполняться вне UI потока.</param>
    /// <param name="run">Действия по выполнению задачи.</param>
    public static LpmZoneJob ToDo(string description, bool canRunOutsideUiThread, Action<Action> run)
    {
        Guard.ThrowIf.Argument.IsNull(run);

        return new LpmZoneJob(description, canRunOutsideUiThread, run, null);
    }

    /// <summary>
    /// Создает задачу на выполнение заранее провалившуюся с ошибкой.
    /// </summary>
    /// <param name="description">Текст описания задачи.</param>
    /// <param name="error">Ошибка возникшая при создании задачи.</param>
    public static LpmZoneJob Failed(string description, Exception error)
    {
        Guard.ThrowIf.Argument.IsNull(error);

        return new LpmZoneJob(description, false, null, error);
    }

    public string Description { get; }
    public bool CanRunOutsideUiThread { get; }
    public Exception? Error { get; private set; }

    /// <summary>
    /// The callback passed in is given to the action to report steps. An exception thrown by the
    /// action is stored in Error and not rethrown, so callers must check Error after Run.
    /// </summary>
    public void Run(Action onStepDone)
    {
        if (_run is null)
        {
            return;
        }

        try
        {
            _run(onStepDone);
        }
        catch (Exception exception)
        {
            Error = exception;
        }
    }
}
