using System.Collections.Generic;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;

/// <summary>
/// Starting load for each heap; the number of entries sets the number of heaps.
/// </summary>
public sealed class InitialHeapBalance
{
    public InitialHeapBalance(IReadOnlyList<double> heapsBalance)
    {
        Guard.ThrowIf.Argument.IsNull(heapsBalance);
        HeapsBalance = heapsBalance;
    }

    /// <summary>
    /// Copies the list so the new object does not share it with the source.
    /// </summary>
    public InitialHeapBalance(InitialHeapBalance heapsBalance)
    {
        Guard.ThrowIf.Argument.IsNull(heapsBalance);
        HeapsBalance = new List<double>(heapsBalance.HeapsBalance);
    }

    /// <summary>
    /// Returns a new balance and leaves this one unchanged. It expects the solution to have at
    /// least as many heaps as there are entries here.
    /// </summary>
    public InitialHeapBalance AddBalance(PhaseBalanceSolution solution)
    {
        Guard.ThrowIf.Argument.IsNull(solution);

        var newHeapsBalance = new List<double>(HeapsBalance);
        for (int i = 0; i < newHeapsBalance.Count; i++)
        {
            newHeapsBalance[i] += solution.Heaps[i].GroupWeight;
        }

        return new InitialHeapBalance(newHeapsBalance);
    }

    public IReadOnlyList<double> HeapsBalance { get; }
    public int HeapsCount => HeapsBalance.Count;
}
