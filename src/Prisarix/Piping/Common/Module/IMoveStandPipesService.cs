/*
 * Declares a service that moves the stand pipes identified by a GlobalId.
 */
using Prisarix.Acad;
using Prisarix.ModuleBase;

namespace Prisarix.Piping.Common.Module
{
    public interface IMoveStandPipesService
    {
        void MoveStandPipes(GlobalId id);
    }
}
