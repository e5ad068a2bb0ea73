/*
 * Repairs the given net and returns an integer result.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.CadCommand.Commands;

public interface INetRepair
{
    int Repair(IAcadNet net);
}
