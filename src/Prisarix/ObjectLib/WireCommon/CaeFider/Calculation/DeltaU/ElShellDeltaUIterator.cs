/*
 * Computes voltage drop over a shell feeder tree. DoBefore zeroes leak currents, caches the
 * feeder's supply feeders and passes its incoming drop, dUup, to each of them. For group feeders
 * it also runs a nested group-network iterator to get the drop below. DoAfter reads the same
 * cache, takes the largest downward drop among the supply feeders and writes the upper and feeder
 * drops into the calc result.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.DeltaU;

public sealed class ElShellDeltaUIterator : ElShellIterator
{
    protected override void DoBefore(ICaeFider thisItem, ICaeFider prevItem, IList<object> upItems)
    {
        thisItem.CalcResult.LeakIa = 0;
        thisItem.CalcResult.LeakIb = 0;
        thisItem.CalcResult.LeakIc = 0;

        thisItem.SupplyFidersCache = thisItem.GetShellSupplyFiders(false);
        thisItem.dUDown = 0;

        // Each supply feeder starts with this feeder's incoming drop and a zeroed downward drop,
        // so DoAfter compares only values set after this point.
        foreach (var supplyFider in thisItem.SupplyFidersCache)
        {
            supplyFider.dUup = thisItem.dUup;
            supplyFider.dUDown = 0;
        }

        if (thisItem.FiderType == DbFider.FiderTypeEnum.Group)
        {
            var elGroupNetItem = thisItem.FiderGroupNet?.RootItem as ElGroupNetItem;
            if (elGroupNetItem == null)
            {
                return;
            }

            // The nested pass starts from this feeder's incoming drop. Its root's downward drop
            // becomes this feeder's dUDown until DoAfter possibly replaces it.
            var elGroupDeltaUIterator = new ElGroupDeltaUIterator(thisItem.dUup);
            elGroupNetItem.dUup = thisItem.dUup;
            elGroupDeltaUIterator.DoPass(elGroupNetItem, null, upItems);
            thisItem.dUDown = elGroupNetItem.dUdown;
        }
    }

    /// <summary>
    /// Relies on SupplyFidersCache filled in DoBefore. For example, supply feeders with dUDown of
    /// 1.2, 0.8 and 2.1 give 2.1. With no supply feeders, dUDown keeps its DoBefore value, which is
    /// 0 or the group network's drop.
    /// </summary>
    protected override void DoAfter(ICaeFider thisItem, ICaeFider prevItem, IList<object> upItems)
    {
        ICaeFider maxCaeFider = null;
        foreach (var supplyFider in thisItem.SupplyFidersCache)
        {
            if (maxCaeFider == null)
            {
                maxCaeFider = supplyFider;
            }
            else if (supplyFider.dUDown > maxCaeFider.dUDown)
            {
                maxCaeFider = supplyFider;
            }
        }

        if (maxCaeFider != null)
        {
            thisItem.dUDown = maxCaeFider.dUDown;
        }

        IScsPwCalcResult pwCalcResult = thisItem.CalcResult;
        pwCalcResult.UpperDeltaU = thisItem.dUup;
        pwCalcResult.FiderDeltaU = thisItem.dUDown;

        thisItem.CalcResultModify();
    }
}
