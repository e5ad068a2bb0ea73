using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.DeltaU;

/// <summary>
/// Voltage-drop pass over a group network. Going down, each item gets as dUup the drop above it:
/// the drop given to the pass at the root, plus the drops (dUthis) of the items on the way. Coming
/// back up, each item's dUdown is its own drop plus the largest drop below it, so the root's dUdown
/// is the largest drop inside the group; for example cables of 1.0 and then 0.5 or 0.8 give 1.8.
/// A node feeder inside the group gets a nested shell pass, whose result counts as a drop below
/// its item.
/// </summary>
public sealed class ElGroupDeltaUIterator : ElGroupIterator
{
    private readonly double _dUup;

    /// <param name="dUup">Drop above the group network, at the feeder that supplies it.</param>
    public ElGroupDeltaUIterator(double dUup)
    {
        _dUup = dUup;
    }

    protected override void DoBefore(ElGroupNetItem thisItem, ElGroupNetItem prevItem, IList<object> upItems)
    {
        thisItem.dUup = prevItem == null ? _dUup : prevItem.dUup + prevItem.dUthis;
        thisItem.dUdown = 0;

        if (thisItem.ItemObject is ICaeFider { FiderType: DbFider.FiderTypeEnum.Node } nodeFider)
        {
            // The node's shells start from the drop at the end of this item.
            nodeFider.dUup = thisItem.dUup + thisItem.dUthis;
            var shellIterator = new ElShellDeltaUIterator();
            shellIterator.DoPass(nodeFider, null, upItems);
        }
    }

    protected override void DoAfter(ElGroupNetItem thisItem, ElGroupNetItem prevItem, IList<object> upItems)
    {
        double below = thisItem.Children.OfType<ElGroupNetItem>()
            .Select(child => child.dUdown)
            .DefaultIfEmpty(0)
            .Max();

        if (thisItem.ItemObject is ICaeFider { FiderType: DbFider.FiderTypeEnum.Node } nodeFider)
        {
            below = Math.Max(below, nodeFider.dUDown);
        }

        thisItem.dUdown = thisItem.dUthis + below;
    }
}
