/*
 * Finds the assignment of weighted items to heaps with the least OverAverage, by depth-first
 * enumeration with pruning. Solve seeds the best result with RoughBalancerAlgorithm. SolveInner
 * then pushes each item onto each heap of one shared solution, recurses and pops it back, keeping
 * a copy of any complete assignment that beats the best.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;

public sealed class BalancerAlgorithm<T> where T : class, IBalancerItem
{
    private readonly InitialHeapBalance _initialHeapBalance;
    private readonly IReadOnlyList<T> _items;

    private readonly double _averageWeight;
    private readonly int _numberOfHeaps;
    public int SolveCounter { get; private set; }

    private PhaseBalanceSolution _bestSolution =
        new(new InitialHeapBalance(new List<double> { 0, 0, 0 }), 0);

    private readonly DoubleEpsilonComparer _doubleEpsilonComparer = new(1e-05);

    public BalancerAlgorithm(IReadOnlyList<T> items, InitialHeapBalance initialHeapBalance)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(initialHeapBalance);
        Guard.ThrowIf.Argument.NegativeOrZero(initialHeapBalance.HeapsCount);
        _initialHeapBalance = initialHeapBalance;
        _numberOfHeaps = initialHeapBalance.HeapsCount;
        
        // Items with zero or negative weight are dropped, and the rest are sorted heaviest first.
        var sortItems = items.Where(item => item.Weight > 0).ToList();
        CollectionUtills.InsertionSort(sortItems, (item1, item2) => item1.Weight.CompareTo(item2.Weight) * -1);
        _items = sortItems;

        double sum = sortItems.Sum(item => item.Weight);
        sum += _initialHeapBalance.HeapsBalance.Sum(heap => heap);

        // Example: items 5 and 3 with starting loads [2, 0, 2] sum to 12, giving an average of 4
        // per heap.
        _averageWeight = sum / _numberOfHeaps;
    }

    public PhaseBalanceSolution Solve()
    {
        SolveCounter = 0;
        _bestSolution = RoughSolution();
        var currentSolution = new PhaseBalanceSolution(_initialHeapBalance, _averageWeight);
        SolveInner(currentSolution, 0);
        return _bestSolution;
    }

    private void SolveInner(PhaseBalanceSolution currentSolution, int itemIndex)
    {
        SolveCounter++;

        // A branch whose OverAverage already equals or exceeds the best is abandoned, so only
        // strictly better complete assignments replace _bestSolution.
        if (currentSolution.OverAverage >= _bestSolution.OverAverage)
            return;
        if (itemIndex >= _items.Count)
        {
            // The copy is needed because currentSolution keeps changing with later pushes and
            // pops.
            _bestSolution = currentSolution.GetCopy();
            return;
        }

        var prevHeapValues = new List<double>(_numberOfHeaps);

        foreach (var heap in currentSolution.Heaps)
        {
            // Heaps with equal load give equivalent branches, so the item goes only to the first
            // of them. With starting loads [0, 0, 0], the heaviest item is tried on heap 0 alone.
            if (prevHeapValues.Any(prevValue => prevValue.EqualsWithEpsilon(heap.GroupWeight,  1e-05)))
                continue;
            prevHeapValues.Add(heap.GroupWeight);
            heap.PushItem(_items[itemIndex]);
            SolveInner(currentSolution, itemIndex + 1);
            heap.PopItem();
        }
    }

    private PhaseBalanceSolution RoughSolution()
    {
        var algorithm = new RoughBalancerAlgorithm<T>(_items, _initialHeapBalance);
        return algorithm.Solve();
    }
}
