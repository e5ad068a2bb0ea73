/*
 * Declares a component command that traces a route between two objects.
 */
using Prisarix.ModuleBase;

namespace Prisarix.Piping.Common.PipeSettings
{
    public interface IPipeRouterObjectConnectionService : ICwComponent
    {
        void TraceRouteTwoObjects();
    }
}
