/*
 * Holds the starting load of each heap, and the heap count is the list length. The list
 * constructor keeps the given list itself, while the copy constructor makes a new list.
 */
using System.Collections.Generic;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;

public sealed class InitialHeapBalance
{
    public InitialHeapBalance(IReadOnlyList<double> heapsBalance)
    {
        Guard.ThrowIf.Argument.IsNull(heapsBalance);
        HeapsBalance = heapsBalance;
    }

    public InitialHeapBalance(InitialHeapBalance heapsBalance)
    {
        Guard.ThrowIf.Argument.IsNull(heapsBalance);
        HeapsBalance = new List<double>(heapsBalance.HeapsBalance);
    }

    public IReadOnlyList<double> HeapsBalance { get; }
    public int HeapsCount => HeapsBalance.Count;
}
