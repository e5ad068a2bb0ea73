/*
 * Matches joints for a whole model or for one item; the single-item call returns a bool.
 */
using Prisarix.Piping.Common.JointTools.ConfigModel;

namespace Prisarix.Piping.Common.JointTools
{
    public interface IJointElementMatchService
    {
        void MatchJoints(IJointModel jointModel);

        bool MatchOrCreateJoint(IPipeJointBaseItem jointItem);
    }
}
