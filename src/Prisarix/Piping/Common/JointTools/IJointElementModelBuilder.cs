/*
 * Processes one network into a given joint model.
 */
using Prisarix.Acad;

namespace Prisarix.Piping.Common.JointTools
{
    public interface IJointElementModelBuilder
    {
        void ProcessNet(IAcadNet net, IJointModel jointModel);
    }
}
