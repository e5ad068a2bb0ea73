/*
 * Exposes a parameterless operation that repairs a net.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.CadCommand.Commands
{
    public interface INetRepairer
    {
        void RepairNet();
    }
}
