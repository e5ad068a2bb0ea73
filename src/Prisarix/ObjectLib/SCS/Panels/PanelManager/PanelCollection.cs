/*
 * Pairs a read-only list of panels with two private sort keys, a group order and a panel-type
 * order, and exposes one shared comparer so collections can be sorted by those keys without the
 * keys being readable from outside.
 */
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using ScsGroupPanelOrder = Prisarix.SCS.ScsGroupPanelOrder;

namespace Prisarix.ObjectLib.SCS.Panels.PanelManager;

internal sealed class PanelCollection
{
    public PanelCollection(ScsGroupPanelOrder order, PanelTypeOrderEnum panelTypeOrder, IReadOnlyList<IScsPanel> getPanels)
    {
        Order = order;
        PanelTypeOrder = panelTypeOrder;
        Panels = getPanels;
    }

    public static IComparer<PanelCollection> OrderPanelTypeOrderComparer { get; } = new OrderPanelTypeOrderRelationalComparer();

    public IReadOnlyList<IScsPanel> Panels { get; }

    private ScsGroupPanelOrder Order { get; set; }

    private PanelTypeOrderEnum PanelTypeOrder { get; set; }


    private sealed class OrderPanelTypeOrderRelationalComparer : Comparer<PanelCollection>
    {
        public override int Compare(PanelCollection? x, PanelCollection? y)
        {
            // Nulls sort before any instance, and the same reference or two nulls compare equal;
            // otherwise Order decides, and only when the two Order values compare equal does
            // PanelTypeOrder break the tie.
            if (ReferenceEquals(x, y)) return 0;
            if (y is null) return 1;
            if (x is null) return -1;

            var orderComparerResult = x.Order.CompareTo(y.Order);
            if (orderComparerResult != 0) return orderComparerResult;

            return x.PanelTypeOrder.CompareTo(y.PanelTypeOrder);
        }
    }
}
