/*
 * Redraws polylines after the general event reactor reports that lines were split or united. Each
 * handler opens the resulting ids in a fresh net and calls UpdateView on those that are traces.
 * Ids that cannot be opened, or that are not IAcadTrace, are skipped.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE.Module.EventReactor;
using Prisarix.ModuleBase;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

/// <summary>
/// Компонент для обновления вида полилиний.
/// </summary>
[Component]
public sealed class TraceViewUpdater: CwComponent
{
    private readonly IAcadNetFactory _netFactory;

    private readonly IGeneralEventReactor _generalEventReactor;

    /// <inheritdoc />
    public TraceViewUpdater(
        IAcadNetFactory netFactory,
        IGeneralEventReactor generalEventReactor)
    {
        Guard.ThrowIf.Argument.IsNull(generalEventReactor, nameof(generalEventReactor));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

        _netFactory = netFactory;
        _generalEventReactor = generalEventReactor;
    }

    public override void Activate()
    {
        // The subscriptions made here are removed in Deactivate, so the updater reacts only while
        // the component is active.
        _generalEventReactor.LineUnited += OnLineUnited;
        _generalEventReactor.LineSplitted += OnLineSplitted;
    }

    public override void Deactivate()
    {
        _generalEventReactor.LineUnited -= OnLineUnited;
        _generalEventReactor.LineSplitted -= OnLineSplitted;
    }

    private void OnLineSplitted(GlobalId fPart, GlobalId sPart, GlobalId oldId)
    {
        // The old line's id is not used; only the two new parts are redrawn, and each is checked
        // for null separately.
        var net = _netFactory.NewNet();
        var tr1 = net.OpenObject(fPart) as IAcadTrace;
        var tr2 = net.OpenObject(sPart) as IAcadTrace;
        tr1?.UpdateView();

        if (tr2 == null)
            return;
        tr2.UpdateView();
    }

    private void OnLineUnited(GlobalId newId, GlobalId fLnId, GlobalId sLnId)
    {
        var net = _netFactory.NewNet();
        // The two source line ids are not used; only the merged trace is redrawn.
        var trace = net.OpenObject(newId) as IAcadTrace;
        trace?.UpdateView();
    }
}
