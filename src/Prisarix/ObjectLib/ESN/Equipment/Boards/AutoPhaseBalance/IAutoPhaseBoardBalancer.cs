/*
 * Component that runs automatic phase balancing on one IFidersShell board.
 */
using Prisarix.Electrica;
using Prisarix.ModuleBase;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance
{
    public interface IAutoPhaseBoardBalancer : ICwComponent
    {
        void AutoBalance(IFidersShell board);

    }
}
