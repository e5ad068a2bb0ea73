/*
 * Tracks one group of balancer items with a running total weight. The total starts from an initial
 * load and moves with each push and pop. Items sit on a stack, so PopItem removes the most
 * recently pushed item. GetClone returns a separate heap with the same weight and items, so
 * changing the clone leaves the source heap alone.
 */
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;

public sealed class ItemsHeap
{
    private readonly Stack<IBalancerItem> _items = new();

    public ItemsHeap(double initialGroupWeight)
    {
        GroupWeight = initialGroupWeight;
    }

    private ItemsHeap(ItemsHeap heap)
    {
        Guard.ThrowIf.Argument.IsNull(heap);

        GroupWeight = heap.GroupWeight;
        _items = new Stack<IBalancerItem>(heap.Items);
    }

    public double GroupWeight { get; private set; }

    public IEnumerable<IBalancerItem> Items => _items.ToList();

    public void PushItem(IBalancerItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        GroupWeight += item.Weight;
        _items.Push(item);
    }

    public void PopItem()
    {
        // Stack.Pop throws on an empty stack, so calls must not outnumber pushes.
        var item = _items.Pop();
        Guard.ThrowIf.Variable.IsNull(item);

        GroupWeight -= item.Weight;
    }

    public ItemsHeap GetClone()
    {
        return new ItemsHeap(this);
    }

    public void PushHeap(ItemsHeap solutionHeap)
    {
        Guard.ThrowIf.Argument.IsNull(solutionHeap);

        foreach (var item in solutionHeap.Items)
        {
            PushItem(item);
        }
    }
}
