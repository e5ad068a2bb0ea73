/*
 * Computes per-phase leak currents for group fiders during a walk over an electrical group net. On
 * each node fider the walk starts a nested ElShellLeakIIterator that shares the same
 * processed-fiders list. On each group fider it sums leak from consumers and from cable lengths,
 * then writes LeakIa, LeakIb and LeakIc into the fider's calculation result. The consumer part
 * adds the leak already stored on the fider's supply calc objects, so those results must be filled
 * in before the group is handled.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.LeakI;

public sealed class ElGroupLeakIIterator : ElGroupIterator
{
    /// <summary>
    /// Every nested shell iterator created in DoBefore receives this same list object, so they all
    /// work on one shared list.
    /// </summary>
    private readonly List<ICaeFider> _processedFiders;

    public ElGroupLeakIIterator(List<ICaeFider> processedFiders)
    {
        _processedFiders = processedFiders;
    }

    protected override void DoBefore(ElGroupNetItem thisItem, ElGroupNetItem? prevItem, IList<object> upItems)
    {
        if (thisItem.ItemObject is ICaeFider { FiderType: DbFider.FiderTypeEnum.Node } thisFider)
        {
            var calculate = new ElShellLeakIIterator(_processedFiders);
            calculate.DoPass(thisFider, null, upItems);
        }
    }

    protected override void DoAfter(ElGroupNetItem thisItem, ElGroupNetItem? prevItem, IList<object> upItems)
    {
        if (thisItem.ItemObject is ICaeFider { FiderType: DbFider.FiderTypeEnum.Group } thisFider)
        {
            CalculateLeakCurrent(thisFider);
        }
    }

    /// <summary>
    /// Both parts add into the same three totals, which start at zero. The totals replace any
    /// earlier leak values rather than adding to them, and CalcResultModify runs only after all
    /// three are set.
    /// </summary>
    private void CalculateLeakCurrent(ICaeFider thisItem)
    {
        double leakIa = 0;
        double leakIb = 0;
        double leakIc = 0;
        CalculateLeakCurrentByConsumers(thisItem, ref leakIa, ref leakIb, ref leakIc);
        CalculateLeakCurrentByWires(thisItem, ref leakIa, ref leakIb, ref leakIc);
        var result = thisItem.CalcResult;
        result.LeakIa = leakIa;
        result.LeakIb = leakIb;
        result.LeakIc = leakIc;
        thisItem.CalcResultModify();
    }

    private void CalculateLeakCurrentByConsumers(ICaeFider thisItem, ref double leakIa, ref double leakIb, ref double leakIc)
    {
        IElSupplyObject currentItem = thisItem;
        var calcObjects = currentItem.GetSupplyCalcObjects(true);
        // A fider with no supply calc objects takes its leak from its own apparent power per
        // phase, and its consumers are not counted. For example, Sa of 50 gives LeakIa of 20 (50 ×
        // 0.4).
        if (calcObjects.Count == 0)
        {
            leakIa += currentItem.CalcResult.Sa * 0.4;
            leakIb += currentItem.CalcResult.Sb * 0.4;
            leakIc += currentItem.CalcResult.Sc * 0.4;
            return;
        }
        foreach (var calcObject in calcObjects)
        {
            leakIa += calcObject.CalcResult.LeakIa;
            leakIb += calcObject.CalcResult.LeakIb;
            leakIc += calcObject.CalcResult.LeakIc;
        }
        // Each consumer adds 0.4 × Inom to its phases. A three-phase consumer with Inom of 10 adds
        // 4 to each of A, B and C, while a single-phase one adds 4 to its own phase only. Any
        // other phase value adds nothing.
        foreach (var consumerData in currentItem.GetConsumerData())
        {
            switch (consumerData.Phase)
            {
                case ElPhaseEnum.ABC:
                    {
                        leakIa += consumerData.Inom * 0.4;
                        leakIb += consumerData.Inom * 0.4;
                        leakIc += consumerData.Inom * 0.4;
                        break;
                    }
                case ElPhaseEnum.A:
                    leakIa += consumerData.Inom * 0.4;
                    break;
                case ElPhaseEnum.B:
                    leakIb += consumerData.Inom * 0.4;
                    break;
                case ElPhaseEnum.C:
                    leakIc += consumerData.Inom * 0.4;
                    break;
            }
        }
    }


    private void CalculateLeakCurrentByWires(ICaeFider thisItem, ref double leakIa, ref double leakIb, ref double leakIc)
    {
        if (thisItem.FiderGroupNet == null) return;
        foreach (var cableSummary in thisItem.FiderGroupNet.CableTable.CabelSummaryList)
        {
            foreach (var cable in cableSummary.CableList)
            {
                // Each cable adds 0.01 per unit of length to every phase its threads carry. For
                // example, a cable of length 25 on A and B adds 0.25 to both.
                double cableSectionOut = cable.CableLength * 0.01;
                if (cable.ThreadData.IsThread(Prisarix.SCS.ThreadLabel.A))
                {
                    leakIa += cableSectionOut;
                }
                if (cable.ThreadData.IsThread(Prisarix.SCS.ThreadLabel.B))
                {
                    leakIb += cableSectionOut;
                }
                if (cable.ThreadData.IsThread(Prisarix.SCS.ThreadLabel.C))
                {
                    leakIc += cableSectionOut;
                }
            }
        }
    }
}
