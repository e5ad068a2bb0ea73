/*
 * Handles notification that a net was loaded, for project checks.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.ChecksLib
{
    public interface IProjectCheckOnNetLoadHandler
    {
        void NetLoaded(IAcadNet net);
    }
}
