namespace Prisarix.Electrica;

using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Utils;

/// <summary>
/// Runs the electrical calculations of a net in the order each one needs the results of the ones
/// before: the loads (normal and emergency modes), the short-circuit currents (maximum, then
/// minimum), the wire heating under short circuit, the leakage currents, and last the checks of the
/// results. The net's groups must already be built.
/// </summary>
[Component]
public sealed class ElNetCalculator : IElNetCalculator
{
    private readonly IElPowerCalculator _powerCalculator;
    private readonly IElKzCalculator _kzCalculator;
    private readonly IElKzWireHeatCalculator _kzWireHeatCalculator;
    private readonly IElLeakICalculator _leakICalculator;
    private readonly IElCalcCheckService _calcCheckService;

    public ElNetCalculator(IElPowerCalculator powerCalculator, IElKzCalculator kzCalculator,
        IElKzWireHeatCalculator kzWireHeatCalculator, IElLeakICalculator leakICalculator,
        IElCalcCheckService calcCheckService)
    {
        Guard.ThrowIf.Argument.IsNull(powerCalculator, nameof(powerCalculator));
        Guard.ThrowIf.Argument.IsNull(kzCalculator, nameof(kzCalculator));
        Guard.ThrowIf.Argument.IsNull(kzWireHeatCalculator, nameof(kzWireHeatCalculator));
        Guard.ThrowIf.Argument.IsNull(leakICalculator, nameof(leakICalculator));
        Guard.ThrowIf.Argument.IsNull(calcCheckService, nameof(calcCheckService));

        _powerCalculator = powerCalculator;
        _kzCalculator = kzCalculator;
        _kzWireHeatCalculator = kzWireHeatCalculator;
        _leakICalculator = leakICalculator;
        _calcCheckService = calcCheckService;
    }

    public void CalculateAcadNet(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));

        var fiders = net.Nodes.OfType<CaeFider>().ToList();
        var supplyObjects = net.Nodes.OfType<IElSupplyObject>().ToList();
        var mainShells = net.Nodes.OfType<IFidersShell>().Where(s => s.IsMainShell).ToList();

        // Every supply object of the net is handed over: the calculator walks down from each one and
        // skips those already calculated in the pass.
        _powerCalculator.CalculatePower(net, fiders, supplyObjects);

        // The maximum current first, then the minimum one; the calculator's own mode is put back
        // afterwards, so a caller's setting is not changed by the net calculation.
        var kzParameters = _kzCalculator.KzParameters;
        var wasMinMode = kzParameters.IsCalcMinMode;
        try
        {
            kzParameters.IsCalcMinMode = false;
            _kzCalculator.CalculateKz(mainShells, fiders);
            kzParameters.IsCalcMinMode = true;
            _kzCalculator.CalculateKz(mainShells, fiders);
        }
        finally
        {
            kzParameters.IsCalcMinMode = wasMinMode;
        }

        _kzWireHeatCalculator.CalculateKzWireHeat(net, fiders);
        _leakICalculator.CalculateLeakI(mainShells);
        _calcCheckService.CheckCalcs(net, supplyObjects);
    }
}
