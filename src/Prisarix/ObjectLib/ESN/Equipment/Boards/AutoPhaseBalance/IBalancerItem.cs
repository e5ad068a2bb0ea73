/*
 * Balancing item contract exposing only a read-only numeric Weight.
 */
namespace Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance
{
    public interface IBalancerItem
    {
        double Weight { get; }
    }
}
