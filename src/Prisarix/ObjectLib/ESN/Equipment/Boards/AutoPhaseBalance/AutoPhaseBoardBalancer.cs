/*
 * Reassigns the phases of a board's single-phase outgoing fiders so the three phase loads come out
 * as even as possible, then saves the board. AutoBalance reads the first input fider, and when it
 * is single-phase each single-phase outgoing fider simply takes its phase. Otherwise the
 * three-phase outgoing fiders' per-phase power becomes the starting load of three heaps, and each
 * single-phase fider becomes a weighted item. ChainBalancerAlgorithm distributes those items, and
 * heaps 0, 1 and 2 are written back as phases A, B and C.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Objects;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.ESN.Equipment.Fiders;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.Utils;
using static Prisarix.Electrica.ElPowerCalculator;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;

[ComponentAttribute]
public sealed class AutoPhaseBoardBalancer : CwComponent, IAutoPhaseBoardBalancer
{
    private readonly IElPowerCalculator _powerCalculator;

    public AutoPhaseBoardBalancer(IElPowerCalculator powerCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(powerCalculator);
        _powerCalculator = powerCalculator;
    }

    public void AutoBalance(IFidersShell board)
    {
        Guard.ThrowIf.Argument.IsNull(board);
        // A board with no input fider has nothing to balance against, so it returns without
        // saving.
        var masterFider = board.InputFiders.FirstOrDefault();
        if (masterFider == null)
        {
            return;
        }

        if (masterFider.PhaseCount == WireCommon.Db.DbFider.PhaseCountEnum.ONE)
        {
            // AutoBalanceOnePhase saves the board itself, so the return skips the second save
            // below.
            AutoBalanceOnePhase(board, masterFider);
            return;
        }
        else
        {
            var initialHeahBalance = GetThreePhaseFidersBalance(board, masterFider);
            var itemsForBalance = GetOnePhaseFiderItemsForBalance(board, masterFider);
            // A rough solution whose error is at most 0.04 is accepted as is. Sets of up to 21
            // items are solved by full enumeration, and larger sets are split into groups.
            var alg = new ChainBalancerAlgorithm<BalancerFiderItem>(itemsForBalance, initialHeahBalance, 0.04, 21);
            var solution = alg.Solve();
            // Heap order follows the starting list built in GetThreePhaseFidersBalance, whose
            // entries are phase A, B and C in that order.
            SetPhaseToHeap(solution.Heaps[0], ElPhaseEnum.A);
            SetPhaseToHeap(solution.Heaps[1], ElPhaseEnum.B);
            SetPhaseToHeap(solution.Heaps[2], ElPhaseEnum.C);
        }

        board.Save();
    }

    private void AutoBalanceOnePhase(IFidersShell board, WireCommon.CaeFider.Model.ICaeFider masterFider)
    {
        var onePhaseFiders = board.OutFiders
            .OfType<IElFider>()
            .Where(fider => fider.PhaseCount == WireCommon.Db.DbFider.PhaseCountEnum.ONE)
            .ToList();
        
        foreach (var onePhaseFider in onePhaseFiders)
        {
            onePhaseFider.PhaseVal = masterFider.PhaseVal;
        }

        board.Save();
    }

    private InitialHeapBalance GetThreePhaseFidersBalance(IFidersShell board, IElSupplyObject masterFider)
    {
        // The same mode check is made when weighing the single-phase fiders, so the starting loads
        // and the item weights come from the same kind of calculation data.
        var isTechEmergencyMode = IsTechEmergencyMode(masterFider);
        var threePhaseFiderItems = board.OutFiders
            .OfType<IElFider>()
            .Where(fider => { return fider.PhaseCount == WireCommon.Db.DbFider.PhaseCountEnum.THREE_PHASES_ENUM; })
            .ToList();

        var powerCalculations = _powerCalculator
            .CalculateSupplyContributionToExistedResult(masterFider, new List<IElSupplyObject>(threePhaseFiderItems), CalcMode.Full);

        var dataPower = isTechEmergencyMode ? powerCalculations.GetMaxTechEmergencyData() : powerCalculations.GetMaxNormalData();
        return new InitialHeapBalance(new List<double> { dataPower.PhaseAPrp, dataPower.PhaseBPrp, dataPower.PhaseCPrp });
    }

    private List<BalancerFiderItem> GetOnePhaseFiderItemsForBalance(IFidersShell board, IElSupplyObject masterFider)
    {
        var isTechEmergencyMode = IsTechEmergencyMode(masterFider);
        var onePhaseFiders = board.OutFiders
            .OfType<IElFider>()
            .Where(fider => { return fider.PhaseCount == WireCommon.Db.DbFider.PhaseCountEnum.ONE; })
            .ToList();
        var onePhaseFidersLengths = new List<BalancerFiderItem>();
        foreach (var outFider in onePhaseFiders)
        {
            Guard.ThrowIf.Variable.IsNull(outFider, nameof(outFider));
            var powerCalculations = _powerCalculator
                .CalculateSupplyContributionToExistedResult(masterFider, new List<IElSupplyObject> { outFider }, CalcMode.Full);
            var dataPower = isTechEmergencyMode ? powerCalculations.GetMaxTechEmergencyData() : powerCalculations.GetMaxNormalData();
            // Each fider's weight is its load on the phase it is currently connected to. A fider
            // with any other phase value is left out and keeps that value.
            double load;
            switch (outFider.PhaseVal)
            {
                case ElPhaseEnum.A:
                    load = dataPower.PhaseAPrp;
                    break;
                case ElPhaseEnum.B:
                    load = dataPower.PhaseBPrp;
                    break;
                case ElPhaseEnum.C:
                    load = dataPower.PhaseCPrp;
                    break;
                default:
                    continue;
            }
            onePhaseFidersLengths.Add(new BalancerFiderItem(outFider, load));
        }
        return onePhaseFidersLengths;
    }

    /// <summary>
    /// True when the master fider's largest full calculation result was made in tech-emergency
    /// mode. Callers then read the tech-emergency maxima instead of the normal ones.
    /// </summary>
    private static bool IsTechEmergencyMode(Prisarix.SCS.IPowerCalcObject masterFider)
    {
        var power = masterFider.GetPowerCalculations(CalcMode.Full);
        var maxData = power.GetMaxCalculationData<Electrica.Calc.IPowerCalcData>();
        return maxData.PowerCalculationMode == PowerCalculationMode.TechEmergency;
    }

    private void SetPhaseToHeap(ItemsHeap solveThirdHeap, ElPhaseEnum phase)
    {
        foreach (var item in solveThirdHeap.Items)
        {
            // Only balancer fider items get the new phase, and Modify is called on each fider
            // after its phase is set.
            if (item is BalancerFiderItem fiderItem)
            {
                fiderItem.Fider.PhaseVal = phase;
                fiderItem.Fider.Modify();
            }
        }
    }
}
