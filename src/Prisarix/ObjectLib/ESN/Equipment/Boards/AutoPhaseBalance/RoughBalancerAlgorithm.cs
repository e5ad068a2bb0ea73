/*
 * Produces a quick, greedy balance of item weights across heaps. The constructor drops items whose
 * weight is zero or less and sorts the rest heaviest first. It also fixes the target average from
 * the item weights and the starting loads. Solve then places each item on the currently lightest
 * heap of a fresh solution.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;

public sealed class RoughBalancerAlgorithm<T> where T : class, IBalancerItem
{
    private readonly InitialHeapBalance _initialHeapBalance;
    private readonly IReadOnlyList<T> _items;
    private readonly double _averageWeight;

    public RoughBalancerAlgorithm(IReadOnlyList<T> items, InitialHeapBalance initialHeapBalance)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(initialHeapBalance);
        Guard.ThrowIf.Argument.NegativeOrZero(initialHeapBalance.HeapsCount, nameof(initialHeapBalance.HeapsCount));

        _initialHeapBalance = initialHeapBalance;

        var filteredItems = items.Where(item => item.Weight > 0).ToList();
        // Negating the comparison sorts the items in descending weight.
        filteredItems.InsertionSort((item1, item2) => item1.Weight.CompareTo(item2.Weight) * -1);
        _items = filteredItems;

        // The average includes the initial heap weights. For starting loads 10, 0, 0 and items
        // 6 and 2 over 3 heaps, it is 18 / 3 = 6.
        var itemsWeight = filteredItems.Sum(item => item.Weight) + initialHeapBalance.HeapsBalance.Sum();
        _averageWeight = itemsWeight / initialHeapBalance.HeapsCount;
    }

    public PhaseBalanceSolution Solve()
    {
        // Each call starts from new heaps, so Solve can be repeated without earlier results
        // carrying over.
        var solution = new PhaseBalanceSolution(_initialHeapBalance, _averageWeight);

        // With starting loads 10, 0, 0 and items 6 then 2, the 6 lands on the first zero heap and
        // the 2 on the other, ending at 10, 6, 2.
        foreach (var item in _items)
        {
            solution.PushItemToMinHeap(item);
        }

        return solution;
    }
}
