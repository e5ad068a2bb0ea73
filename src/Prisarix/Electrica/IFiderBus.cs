/*
 * A Db id object that can renumber its shell groups on request.
 */
namespace Prisarix.Electrica;

using Prisarix.Acad;

public interface IFiderBus : IAcadDbIdObject
{
    void RenumberShellGroups();
}
