/*
 * Resets auto joint elements through the given network factory.
 */
using Prisarix.Acad.Net;

namespace Prisarix.Piping.Common.JointTools
{
    public interface IResetAutoJointElementsService
    {
        void ResetAutoJointElements(IAcadNetFactory acadNetFactory);
    }
}
