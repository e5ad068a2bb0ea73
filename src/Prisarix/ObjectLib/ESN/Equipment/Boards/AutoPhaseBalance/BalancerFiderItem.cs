/*
 * Pairs a fider with the load that serves as its weight when the balancers distribute items among
 * heaps.
 */
using Prisarix.ObjectLib.ESN.Equipment.Fiders;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;

public sealed class BalancerFiderItem : IBalancerItem
{
    public BalancerFiderItem(IElFider fider, double weight)
    {
        Guard.ThrowIf.Argument.IsNull(fider);
        Fider = fider;
        Weight = weight;
    }

    public IElFider Fider { get; }

    public double Weight { get; }
}
