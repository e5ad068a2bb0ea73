/*
 * Declares a component with ProcessNet and MarkNet, where MarkNet can optionally build groups.
 */
using Prisarix.Acad;
using Prisarix.ModuleBase;

namespace Prisarix.Electrica
{
    public interface IElMarkService : ICwComponent
    {
        void ProcessNet();

        void MarkNet(IAcadNet net, bool isNeedBuildGroups);
    }
}
