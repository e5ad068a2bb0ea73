/*
 * Holds one candidate assignment of items to heaps, each seeded with its starting load, and scores
 * it against a target average weight supplied by the caller. Items go to whichever heap is
 * lightest at that moment. GetError and OverAverage measure how uneven the result is. GetCopy
 * clones every heap so the copy can change without touching the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;

public sealed class PhaseBalanceSolution
{
    private readonly double _bestAverageWeight;

    private PhaseBalanceSolution(PhaseBalanceSolution solution)
    {
        Guard.ThrowIf.Argument.IsNull(solution);

        _bestAverageWeight = solution._bestAverageWeight;
        var modifiedHeaps = new List<ItemsHeap>(solution.Heaps.Count);

        foreach (var heap in solution.Heaps)
        {
            modifiedHeaps.Add(heap.GetClone());
        }

        Heaps = modifiedHeaps;
    }

    public PhaseBalanceSolution(InitialHeapBalance initialHeapBalance, double bestAverageWeight)
    {
        Guard.ThrowIf.Argument.IsNull(initialHeapBalance);

        _bestAverageWeight = bestAverageWeight;
        var solutionHeaps = new List<ItemsHeap>(initialHeapBalance.HeapsCount);

        for (var i = 0; i < initialHeapBalance.HeapsCount; i++)
        {
            solutionHeaps.Add(new ItemsHeap(initialHeapBalance.HeapsBalance[i]));
        }

        Heaps = solutionHeaps;
    }

    public IReadOnlyList<ItemsHeap> Heaps { get; }

    public double AverageWeight => _bestAverageWeight;

    /// <summary>
    /// Spread between the heaviest and lightest heap, relative to the average. For example, heaps
    /// of 8, 6 and 4 with an average of 6 give (8 - 4) / 6 ≈ 0.67. An average of 0 yields infinity
    /// or NaN.
    /// </summary>
    public double GetError()
    {
        var minHeap = GetMinHeap();

        return (GetMaxHeap().GroupWeight - minHeap.GroupWeight) / _bestAverageWeight;
    }

    private ItemsHeap GetMinHeap()
    {
        // MinBy returns null only for an empty heap list, which is turned into an exception here;
        // ties go to the first heap in the list.
        return Heaps.MinBy(heap => heap.GroupWeight) ?? throw new NullReferenceException();
    }

    private ItemsHeap GetMaxHeap()
    {
        return Heaps.MaxBy(heap => heap.GroupWeight) ?? throw new NullReferenceException();
    }

    public void PushItemToMinHeap(IBalancerItem item)
    {
        GetMinHeap().PushItem(item);
    }

    public double OverAverage
    {
        get
        {
            var overAverage = 0d;

            foreach (var itemsHeap in Heaps)
            {
                // Only excess above the average counts: heaps 8, 6 and 4 with an average of 6 give
                // 2.
                var overAverageInGroup = itemsHeap.GroupWeight - _bestAverageWeight;

                if (overAverageInGroup > 0)
                {
                    overAverage += overAverageInGroup;
                }
            }

            return overAverage;
        }
    }

    public PhaseBalanceSolution GetCopy()
    {
        return new PhaseBalanceSolution(this);
    }
}
