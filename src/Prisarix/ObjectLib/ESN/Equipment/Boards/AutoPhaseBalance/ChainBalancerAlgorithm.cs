/*
 * Splits a large balancing task into groups small enough for full enumeration. Solve returns at
 * once for zero total load, enumerates everything when there are few items, and accepts the rough
 * solution if its error is within precision. Otherwise items are popped heaviest first in groups.
 * Each group is solved by BalancerAlgorithm, starting from the previous group's heap loads, and
 * ConvertToSolution merges the group results heap by heap.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;

public sealed class ChainBalancerAlgorithm<T> where T : class, IBalancerItem
{
    private readonly InitialHeapBalance _initialHeapBalance;
    private readonly IReadOnlyList<T> _items;
    private readonly double _precision;
    private readonly double _averageWeight;
    private readonly int _maxItemsNumberForFullEnumeration;
        
    private readonly int _itemsInGroup;

    private Stack<T> _itemsStack = new();

    public ChainBalancerAlgorithm(IReadOnlyList<T> items, InitialHeapBalance initialHeapBalance, double precision, int maxItemsNumberForFullEnumeration)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(initialHeapBalance);
        Guard.ThrowIf.Argument.NegativeOrZero(initialHeapBalance.HeapsCount);
        _initialHeapBalance = initialHeapBalance;
        _precision = precision;
        _maxItemsNumberForFullEnumeration = maxItemsNumberForFullEnumeration;

        // Zero and negative weights are dropped and the rest are sorted heaviest first, as in
        // BalancerAlgorithm.
        var sortItems = items.Where(item => item.Weight > 0).ToList();
        CollectionUtills.InsertionSort(sortItems, (item1, item2) => item1.Weight.CompareTo(item2.Weight) * -1);
        _items = sortItems;

        double sum = sortItems.Sum(item => item.Weight);
        sum += _initialHeapBalance.HeapsBalance.Sum(heap => heap);
        _averageWeight = sum / _initialHeapBalance.HeapsCount;

        _maxItemsNumberForFullEnumeration = maxItemsNumberForFullEnumeration;
        // Full enumeration is always allowed for at least three items per heap, which is nine
        // items for three heaps.
        if (maxItemsNumberForFullEnumeration < _initialHeapBalance.HeapsCount * 3)
        {
            _maxItemsNumberForFullEnumeration = _initialHeapBalance.HeapsCount * 3;
        }

        // Both casts truncate, so adding 1.5 and 0.5 rounds the results. Example: 50 items with a
        // limit of 21 give (int)(2.38 + 1.5) = 3 groups and (int)(16.67 + 0.5) = 17 items per
        // group, popped as 17, 17 and 16.
        var numberOfGroups = (int)((double)_items.Count / _maxItemsNumberForFullEnumeration + 1.5);
        _itemsInGroup = (int)((double)_items.Count / numberOfGroups + 0.5);
    }

    public PhaseBalanceSolution Solve()
    {
        // This is reached when the items and starting loads sum to zero or less, and the starting
        // balance is wrapped as the result.
        if (_averageWeight <= 0)
        {
            return new PhaseBalanceSolution(_initialHeapBalance, 0);
        }

        if (_items.Count <= _maxItemsNumberForFullEnumeration)
        {
            var fullEnumSolver = new BalancerAlgorithm<T>(_items, _initialHeapBalance);
            return fullEnumSolver.Solve();
        }

        var roughSolution = RoughSolve();
        if (CheckWithPrecision(roughSolution))
        {
            return roughSolution;
        }

        PrepareStack();

        var currentHeapBalance = new InitialHeapBalance(_initialHeapBalance);

        var solutionsList = new List<PhaseBalanceSolution>();
        while (!_itemsStack.IsEmpty())
        {
            var itemsInGroup = GetNextGroupItems();
            var phaseBalanceAlgorithm = new BalancerAlgorithm<T>(itemsInGroup, currentHeapBalance);
            var solution = phaseBalanceAlgorithm.Solve();
            solutionsList.Add(solution);
            // Each group's heaps, which already hold its starting loads, are the starting loads of
            // the next group.
            currentHeapBalance = new InitialHeapBalance(solution.Heaps.Select(heap => heap.GroupWeight).ToList());
        }

        // The last group's average was computed from all earlier groups' loads plus its own items,
        // so it covers the whole set.
        return ConvertToSolution(solutionsList, solutionsList.Last().AverageWeight);
    }

    private PhaseBalanceSolution ConvertToSolution(IReadOnlyList<PhaseBalanceSolution> solutions, double averageWeight)
    {
        var resultSolution = new PhaseBalanceSolution(_initialHeapBalance, averageWeight);
        foreach (var tempResult in solutions)
        {
            for (int i = 0; i < tempResult.Heaps.Count; i++)
            {
                // Heap i of every group is folded into result heap i. This only holds together
                // because each group's starting loads were taken by index in the same order.
                resultSolution.Heaps[i].PushHeap(tempResult.Heaps[i]);
            }
        }

        return resultSolution;
    }

    private IReadOnlyList<T> GetNextGroupItems()
    {
        var resultList = new List<T>();
        for (int i = 0; i < _itemsInGroup; i++)
        {
            // The last group may be shorter when the stack runs out.
            if (_itemsStack.IsEmpty())
            {
                return resultList;
            }

            resultList.Add(_itemsStack.Pop());
        }

        return resultList;
    }

    private void PrepareStack()
    {
        _itemsStack = new Stack<T>();
        // Pushing in reverse leaves the heaviest item on top, so Pop hands out items heaviest
        // first.
        foreach (var item in _items.Reverse())
        {
            _itemsStack.Push(item);
        }
    }

    private bool CheckWithPrecision(PhaseBalanceSolution solution)
    {
        return _precision >= solution.GetError();
    }

    private PhaseBalanceSolution RoughSolve()
    {
        var algorithm = new RoughBalancerAlgorithm<T>(_items, _initialHeapBalance);
        return algorithm.Solve();
    }
}
