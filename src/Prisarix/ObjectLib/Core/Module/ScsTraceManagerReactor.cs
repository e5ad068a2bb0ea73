/*
 * Forwards six canal-trace commands to the cable canal service and, once Initialize has run,
 * applies the shared canal route options to each newly created trace. The constructor only stores
 * the trace manager and the service. The TraceCreated subscription is made in Initialize, so
 * traces created before that call are not handled. The command methods add no logic of their own,
 * so their behaviour is entirely the service's.
 */
using System;
using Prisarix.Acad;
using Prisarix.ModuleBase;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.Core.Module;

/// <summary>
///     Класс реагирует на создание трасс и выполняет команды работы с кабельными каналами.
/// </summary>
[ComponentAttribute]
public sealed class ScsTraceManagerReactor : CwComponent, IScsTraceManagerReactor
{
    #region Fields (2)

    private readonly IAcadTraceManager _acadTraceManager;
    private readonly IScsCableCanalService2 _scsCableCanalService2;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    ///     Создает класс.
    /// </summary>
    public ScsTraceManagerReactor(IAcadTraceManager acadTraceManager, IScsCableCanalService2 scsCableCanalService2)
    {
        // Both dependencies are checked before either field is set, so a failed check leaves no
        // half-filled object.
        Guard.ThrowIf.Argument.IsNull(scsCableCanalService2, nameof(scsCableCanalService2));
        Guard.ThrowIf.Argument.IsNull(acadTraceManager, nameof(acadTraceManager));
        _acadTraceManager = acadTraceManager;
        _scsCableCanalService2 = scsCableCanalService2;
    }

    #endregion Constructors

    #region Methods (7)

    /// <summary>
    /// Event handlers are added with +=, so calling Initialize twice attaches TraceCreated twice
    /// and each new trace is then processed twice.
    /// </summary>
    public override void Initialize()
    {
        _acadTraceManager.TraceCreated += TraceCreated;
    }

    /// <summary>
    /// This and the next five methods are plain pass-throughs with the same name on the service.
    /// </summary>
    public void AddCanalTrace()
    {
        _scsCableCanalService2.AddCanalTrace();
    }

    public void AddCanalTraceFrom()
    {
        _scsCableCanalService2.AddCanalTraceFrom();
    }

    public void AddCanalVTrace()
    {
        _scsCableCanalService2.AddCanalVTrace();
    }

    public void AddCanalToTrace()
    {
        _scsCableCanalService2.AddCanalToTrace();
    }

    public void RemCanalFromTrace()
    {
        _scsCableCanalService2.RemCanalFromTrace();
    }

    public void TraceRouteTwoObjects()
    {
        _scsCableCanalService2.TraceRouteTwoObjects();
    }

    #endregion Methods

    #region Private Methods (1)

    /// <summary>
    ///     Событие, в котором производится установка внешних ключей для трассы.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TraceCreated(object? sender, EventArgs e)
    {
        // The handler acts only when the event argument is an ObjectArg whose ArgObject is an
        // ScsTrace; a null argument, another argument type or any other object returns at once.
        if ((e as ObjectArg)?.ArgObject is not ScsTrace trace)
        {
            return;
        }

        // Options come from one shared instance, so each trace receives whatever options are
        // current when it is created; the view is refreshed only after the data is written, so the
        // drawing shows the new values.
        CanalRouteOptions.Instance.SetDataToTrace(trace);
        trace.UpdateView(false);
    }

    #endregion Private Methods
}
